/*
 * Builds the client's main window state when it first loads and then feeds incoming instrument
 * data into its labels, plots and maps. The load handler creates the shared calibrations, the
 * status-clearing timers, every plot and the plotting checkbox list, and then shows the modal
 * configuration dialog. Only if that dialog returns OK does it choose a map window, open the
 * optional NMEA port, wire the PacketProcessor callbacks and start data collection. Processor
 * callbacks arrive in UpdatedData, which moves itself onto the UI thread and hands each new
 * instrument packet to its own updater. The updaters read elapsed time and ascent state from
 * packetProcessor, so the plots and the processor must exist before collection starts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Net.Sockets;
using Microsoft.Win32;

using SkySonde_Client.Packets;
using SkySonde_Client.Properties;

namespace SkySonde_Client
{
    public partial class MainClientForm : Form
    {
        //
        // Form load - called when the form first appears
        //
        private void MainClientForm_Load(object sender, EventArgs eventArgs)
        {
            //
            // Try the initialization
            //
            try
            {
                //
                // Load in the calibrations
                //
                thermistorCalibrations = new ThermistorCalibrations();

                //
                // Create the plot lists
                //
                singlePlotList = new List<SinglePlot>();
                multiPlotList = new List<MultiPlot>();

                //
                // Set up the checkbox list for the plotting selections
                //
                plottingCheckBoxList = new List<CheckBox>();

                //
                // Copy the default values to the program variables
                //
                ptuReceived = false;
                // There are seven received flags, one for each packet category, and they line up
                // with the seven status-clearing timers created next. All of them start false for
                // every new session.
                ptuxReceived = false;
                gpsReceived = false;
                gpsxReceived = false;
                o3Received = false;
                h2oReceived = false;
                otherReceived = false;

                //
                // Set up and initialize the status clearing timers
                //
                statusClearingTimerPTU = new System.Windows.Forms.Timer();
                statusClearingTimerPTU.Interval = STATUS_CLEARING_INTERVAL;
                statusClearingTimerPTU.Tick += new System.EventHandler(this.StatusClearingTimeoutPTU);

                statusClearingTimerPTUX = new System.Windows.Forms.Timer();
                statusClearingTimerPTUX.Interval = STATUS_CLEARING_INTERVAL;
                statusClearingTimerPTUX.Tick += new System.EventHandler(this.StatusClearingTimeoutPTUX);

                statusClearingTimerGPS = new System.Windows.Forms.Timer();
                statusClearingTimerGPS.Interval = STATUS_CLEARING_INTERVAL;
                statusClearingTimerGPS.Tick += new System.EventHandler(this.StatusClearingTimeoutGPS);

                statusClearingTimerGPSX = new System.Windows.Forms.Timer();
                statusClearingTimerGPSX.Interval = STATUS_CLEARING_INTERVAL;
                statusClearingTimerGPSX.Tick += new System.EventHandler(this.StatusClearingTimeoutGPSX);

                statusClearingTimerO3 = new System.Windows.Forms.Timer();
                statusClearingTimerO3.Interval = STATUS_CLEARING_INTERVAL;
                statusClearingTimerO3.Tick += new System.EventHandler(this.StatusClearingTimeoutO3);

                statusClearingTimerH2O = new System.Windows.Forms.Timer();
                statusClearingTimerH2O.Interval = STATUS_CLEARING_INTERVAL;
                statusClearingTimerH2O.Tick += new System.EventHandler(this.StatusClearingTimeoutH2O);

                statusClearingTimerOther = new System.Windows.Forms.Timer();
                statusClearingTimerOther.Interval = STATUS_CLEARING_INTERVAL;
                statusClearingTimerOther.Tick += new System.EventHandler(this.StatusClearingTimeoutOther);

                //
                // Create the altitude plot
                //
                var plotInfoAltitude = new List<MultiPlot.SeriesInfo>();
                // A MultiPlot takes a list of series, and the AddPoint calls later in this file
                // pick a series by an index constant such as PLOT_INDEX_GPS_ALTITUDE. Reordering
                // entries in a series list therefore changes which series those constants refer
                // to. Each entry passes a name, two colours and four numeric bounds.
                plotInfoAltitude.Add(new MultiPlot.SeriesInfo("Radiosonde-Calculated Altitude", Color.Green, Color.Turquoise, 0, 35000, -500, 50000));
                plotInfoAltitude.Add(new MultiPlot.SeriesInfo("GPS Altitude", Color.Orange, Color.Red, 0, 35000, -500, 50000));
                plotInfoAltitude.Add(new MultiPlot.SeriesInfo("Hygrometer-Calculated Altitude", Color.Blue, Color.Purple, 0, 35000, -500, 50000));
                altitudePlot = new MultiPlot(this, "Altitude", "Altitude [m]", plotInfoAltitude);
                multiPlotList.Add(altitudePlot);

                //
                // Create the calculation comparison plot
                //
                var plotInfoPressureDiff = new List<MultiPlot.SeriesInfo>();
                // The pressure-difference series hold values in millibars, and each one is
                // computed in UpdatedData by subtracting one instrument's pressure from another's.
                // This explains the narrow range around zero.
                plotInfoPressureDiff.Add(new MultiPlot.SeriesInfo("Radiosonde - Hygrometer Pressure", Color.Green, Color.Turquoise, -6, 6, -20, 20));
                plotInfoPressureDiff.Add(new MultiPlot.SeriesInfo("Radiosonde - GPS Pressure", Color.Orange, Color.Red, -6, 6, -20, 20));
                plotInfoPressureDiff.Add(new MultiPlot.SeriesInfo("Hygrometer - GPS Pressure", Color.Blue, Color.Purple, -6, 6, -20, 20));
                pressureDiffPlot = new MultiPlot(this, "Pressure Differences", "Pressure Difference [mb]", plotInfoPressureDiff);
                multiPlotList.Add(pressureDiffPlot);

                //
                // Radiosonde data plots...
                //
                radiosondeAirTemperaturePlot = new SinglePlot(this, "Radiosonde Air Temperature", "Temperature [deg C]",
                                                              Color.Blue, Color.Purple,
                                                              -100, 50, -150, 150);
                singlePlotList.Add(radiosondeAirTemperaturePlot);

                radiosondePotentialTemperaturePlot = new SinglePlot(this, "Radiosonde Potential Temperature",
                                                                    "Temperature [K]",
                                                                    Color.Blue, Color.Purple,
                                                                    100, 1200);
                singlePlotList.Add(radiosondePotentialTemperaturePlot);

                var plotInfoHumidity = new List<MultiPlot.SeriesInfo>();
                // The humidity plot shares one chart between two instruments. The radiosonde
                // series is filled by UpdatedPTUXData, and the hygrometer series is fed from the
                // hygrometer update path.
                plotInfoHumidity.Add(new MultiPlot.SeriesInfo("Radiosonde Humidity", Color.Green, Color.Turquoise, 0, 110, -150, 150));
                plotInfoHumidity.Add(new MultiPlot.SeriesInfo("Hygrometer Humidity", Color.Blue, Color.Purple, 0, 110, -150, 150));
                humidityPlot = new MultiPlot(this, "Humidity", "Relative Humidity [% RH]", plotInfoHumidity);
                multiPlotList.Add(humidityPlot);

                var plotInfoMixingRatio = new List<MultiPlot.SeriesInfo>();
                plotInfoMixingRatio.Add(new MultiPlot.SeriesInfo("Radiosonde Water Vapor Mixing Ratio", Color.Green, Color.Turquoise, 0.1, 40000, -50000, 50000));
                plotInfoMixingRatio.Add(new MultiPlot.SeriesInfo("Hygrometer Water Vapor Mixing Ratio", Color.Blue, Color.Purple, 0.1, 40000, -50000, 50000));
                // Unlike the other MultiPlots here, this one gets an extra true argument and a
                // lower bound above zero (0.1). The ozone mixing-ratio SinglePlot below is built
                // the same way with 0.001.
                radiosondeMixingRatioPlot = new MultiPlot(this, "Water Vapor Mixing Ratio", "Water Vapor Mixing Ratio [ppmv]", plotInfoMixingRatio, true);
                multiPlotList.Add(radiosondeMixingRatioPlot);

                radiosondeInternalTemperaturePlot = new SinglePlot(this, "Radiosonde Internal Temperature",
                                                                   "Temperature [deg C]",
                                                                   Color.Blue, Color.Purple,
                                                                   -20, 50, -150, 150);
                singlePlotList.Add(radiosondeInternalTemperaturePlot);

                radiosondeBatteryVoltagePlot = new SinglePlot(this, "Radiosonde Battery Voltage", "Voltage [V]", Color.Blue, Color.Purple, 0, 8);
                singlePlotList.Add(radiosondeBatteryVoltagePlot);

                var plotInfoAscentRate = new List<MultiPlot.SeriesInfo>();
                plotInfoAscentRate.Add(new MultiPlot.SeriesInfo("GPS Ascent Rate", Color.Green, Color.Turquoise, -40, 20, -100, 50));
                plotInfoAscentRate.Add(new MultiPlot.SeriesInfo("Radiosonde Ascent Rate", Color.Blue, Color.Purple, -40, 20, -100, 50));
                radiosondeAscentRatePlot = new MultiPlot(this, "Ascent Rate", "Ascent Rate [m/s]", plotInfoAscentRate);
                multiPlotList.Add(radiosondeAscentRatePlot);

                //
                // Ozonesonde plots
                //
                ozonePartialPressurePlot = new SinglePlot(this, "Ozone Partial Pressure", "Partial Pressure [mPa]",
                                                          Color.Blue, Color.Purple,
                                                          0, 20, 0, 100);
                singlePlotList.Add(ozonePartialPressurePlot);

                ozoneMixingRatioPlot = new SinglePlot(this, "Ozone Mixing Ratio", "Mixing Ratio [ppmv]",
                                                      Color.Blue, Color.Purple,
                                                      0.001, 10, 0, 50,
                                                      true);
                singlePlotList.Add(ozoneMixingRatioPlot);

                var plotInfoOzoneColumn = new List<MultiPlot.SeriesInfo>();
                plotInfoOzoneColumn.Add(new MultiPlot.SeriesInfo("No Extrapolation", Color.Blue, Color.Purple, 0, 500, 0, 1000));
                plotInfoOzoneColumn.Add(new MultiPlot.SeriesInfo("With Extrapolation", Color.Green, Color.Turquoise, 0, 500, 0, 1000));
                ozoneTotalColumnPlot = new MultiPlot(this, "Total Column Ozone", "Ozone Dobson Units [DU]", plotInfoOzoneColumn);
                multiPlotList.Add(ozoneTotalColumnPlot);

                ozoneCellCurrentPlot = new SinglePlot(this, "Ozonesonde Cell Current", "Current [uA]",
                                                      Color.Blue, Color.Purple,
                                                      0, 10, 0, 20);
                singlePlotList.Add(ozoneCellCurrentPlot);

                ozonePumpTemperaturePlot = new SinglePlot(this, "Ozonesonde Pump Temperature", "Temperature [deg C]",
                                                          Color.Blue, Color.Purple,
                                                          -10, 50, -100, 100);
                singlePlotList.Add(ozonePumpTemperaturePlot);

                ozonePumpCurrentPlot = new SinglePlot(this, "Ozonesonde Pump Current", "Current [mA]",
                                                      Color.Blue, Color.Purple,
                                                      0, 150, 0, 300);
                singlePlotList.Add(ozonePumpCurrentPlot);

                ozoneBatteryVoltagePlot = new SinglePlot(this, "Ozonesonde Battery Voltage", "Voltage [V]",
                                                         Color.Blue, Color.Purple,
                                                         0, 25, 0, 50);
                singlePlotList.Add(ozoneBatteryVoltagePlot);

                var plotInfoHygroFrostCoverage = new List<MultiPlot.SeriesInfo>();
                // Both frost coverage series use the same 0 to 1048575 bounds because they plot
                // raw ADC counts rather than physical units.
                plotInfoHygroFrostCoverage.Add(new MultiPlot.SeriesInfo("Filtered Frost Coverage", Color.Green, Color.Turquoise,
                                                                        0, 1048575,
                                                                        0, 1048575));
                plotInfoHygroFrostCoverage.Add(new MultiPlot.SeriesInfo("Frost Coverage", Color.Blue, Color.Purple,
                                                                        0, 1048575,
                                                                        0, 1048575));
                hygroFrostCoveragePlot = new MultiPlot(this, "Frost Coverage", "Frost Coverage [ADC]", plotInfoHygroFrostCoverage);
                multiPlotList.Add(hygroFrostCoveragePlot);

                hygroSunlightPlot = new SinglePlot(this, "Ambient Sunlight", "Sunlight [ADC]",
                                                   Color.Blue, Color.Purple,
                                                   0, 65535,
                                                   0, 1048575);
                singlePlotList.Add(hygroSunlightPlot);

                hygroMirrorHeatPlot = new SinglePlot(this, "Mirror Heat", "Mirror Heat [ADC]", Color.Blue, Color.Purple, 0, 65535);
                singlePlotList.Add(hygroMirrorHeatPlot);

                var plotInfoHygroFrostpoint = new List<MultiPlot.SeriesInfo>();
                // The frostpoint plot has three series from two sources. The radiosonde frostpoint
                // and ambient temperature series are both filled from PTUX data in
                // UpdatedPTUXData, using separate index constants.
                plotInfoHygroFrostpoint.Add(new MultiPlot.SeriesInfo("Hygrometer Frostpoint", Color.Blue,
                                                                     Color.Purple, -100,
                                                                     40,
                                                                     -200,
                                                                     100));
                plotInfoHygroFrostpoint.Add(new MultiPlot.SeriesInfo("Radiosonde Frostpoint", Color.Green,
                                                                     Color.Turquoise, -100,
                                                                     40,
                                                                     -200,
                                                                     100));
                plotInfoHygroFrostpoint.Add(new MultiPlot.SeriesInfo("Ambient Temperature", Color.Orange, Color.Red, -100,
                                                                     40,
                                                                     -200,
                                                                     100));
                hygroFrostpointPlot = new MultiPlot(this, "Frostpoint Temperature", "Temperature [deg C]", plotInfoHygroFrostpoint);
                multiPlotList.Add(hygroFrostpointPlot);

                hygroMixingRatioPlot = new SinglePlot(this, "Hygrometer Water Vapor Mixing Ratio", "Water Vapor Mixing Ratio [ppmv]",
                                                      Color.Blue, Color.Purple,
                                                      0, 10, -20000, 20000);
                // This is the only plot in this method given its own altitude and pressure scales
                // in addition to the bounds passed to its constructor.
                hygroMixingRatioPlot.SetAltitudeScale(10000, 30000);
                hygroMixingRatioPlot.SetPressureScale(10, 300);
                singlePlotList.Add(hygroMixingRatioPlot);

                var plotInfoTotalColumnWater = new List<MultiPlot.SeriesInfo>();
                plotInfoTotalColumnWater.Add(new MultiPlot.SeriesInfo("Hygrometer Total Column Water (liquid phase)", Color.Blue, Color.Purple, 0, 35, 0, 100));
                plotInfoTotalColumnWater.Add(new MultiPlot.SeriesInfo("Radiosonde Total Column Water (liquid phase)", Color.Green, Color.Turquoise, 0, 35, 0, 100));
                totalColumnWaterPlot = new MultiPlot(this, "Total Column Water", "Total Column Water [mm]", plotInfoTotalColumnWater);
                multiPlotList.Add(totalColumnWaterPlot);

                hygroOpticsBlockTemperaturePlot = new SinglePlot(this, "Optics Block Temperature", "Temperature [deg C]",
                                                                 Color.Blue, Color.Purple,
                                                                 30, 35,
                                                                 0, 100);
                singlePlotList.Add(hygroOpticsBlockTemperaturePlot);

                hygroPressureSensorTemperaturePlot = new SinglePlot(this, "Pressure Sensor Temperature", "Temperature [deg C]",
                                                                    Color.Blue, Color.Purple,
                                                                    -20, 50, -100, 100);
                singlePlotList.Add(hygroPressureSensorTemperaturePlot);

                hygroBatteryVoltagePlot = new SinglePlot(this, "Hygrometer Battery Voltage", "Voltage [V]", Color.Blue, Color.Purple, 0, 10, 0, 20);
                singlePlotList.Add(hygroBatteryVoltagePlot);

                //
                // Fill in the plotting checkbox list
                //
                plottingCheckBoxList.Add(radiosondeAltitudeCheckBox);
                plottingCheckBoxList.Add(radiosondePressureCheckBox);
                plottingCheckBoxList.Add(iMetAirTemperatureCheckBox);
                plottingCheckBoxList.Add(iMetPotentialTemperatureCheckBox);
                plottingCheckBoxList.Add(iMetHumidityCheckBox);
                plottingCheckBoxList.Add(iMetFrostpointTemperatureCheckBox);
                plottingCheckBoxList.Add(iMetWaterVaporMixingRatioCheckBox);
                plottingCheckBoxList.Add(iMetTotalColumnWaterCheckBox);
                plottingCheckBoxList.Add(iMetInternalTemperatureCheckBox);
                plottingCheckBoxList.Add(iMetBatteryVoltageCheckBox);
                plottingCheckBoxList.Add(iMetAscentRateCheckbox);

                plottingCheckBoxList.Add(ozonePartialPressureCheckBox);
                plottingCheckBoxList.Add(ozoneMixingRatioCheckBox);
                plottingCheckBoxList.Add(ozoneTotalColumnCheckBox);
                plottingCheckBoxList.Add(ozoneTotalColumnWithExtrapolationCheckBox);
                plottingCheckBoxList.Add(ozoneCellCurrentCheckBox);
                plottingCheckBoxList.Add(ozonePumpTemperatureCheckBox);
                plottingCheckBoxList.Add(ozonePumpCurrentCheckBox);
                plottingCheckBoxList.Add(ozoneBatteryVoltageCheckBox);

                plottingCheckBoxList.Add(hygroFrostCoverageCheckBox);
                plottingCheckBoxList.Add(hygroFilteredFrostCoverageCheckBox);
                plottingCheckBoxList.Add(hygroSunlightCheckBox);
                plottingCheckBoxList.Add(hygroMirrorHeatCheckBox);
                plottingCheckBoxList.Add(hygroHumidityCheckBox);
                plottingCheckBoxList.Add(hygroFrostpointTemperatureCheckBox);
                plottingCheckBoxList.Add(hygroWaterVaporMixingRatioCheckBox);
                plottingCheckBoxList.Add(hygroTotalColumnWaterCheckBox);
                plottingCheckBoxList.Add(hygroOpticsBlockTemperatureCheckBox);
                plottingCheckBoxList.Add(hygroAltitudeCheckBox);
                plottingCheckBoxList.Add(hygroPressureCheckBox);
                plottingCheckBoxList.Add(hygroPressureSensorTemperatureCheckBox);
                plottingCheckBoxList.Add(hygroBatteryVoltageCheckBox);

                //
                // Set up and show the configuration form.
                //
                ConfigForm cf = new ConfigForm(thermistorCalibrations);
                // The dialog is modal, so this line blocks until the user confirms or cancels.
                // Everything that starts acquisition is inside the OK branch. If the user cancels,
                // the form stays open with plots built but no packetProcessor and no map window.
                if (cf.ShowDialog() == DialogResult.OK)
                {
                    // Only one of the two map windows is created. A station latitude of -80.0 or
                    // further south, such as -89.9, creates MapperSouthPole. A latitude such as
                    // -77.85 creates Mapper. The GPS updater checks each field for null and feeds
                    // whichever one exists.
                    if (Settings.Default.stationLatitude <= -80.0)
                    {
                        mapperSouthPole = new MapperSouthPole();
                    }
                    else
                    {
                        mapper = new Mapper();
                    }

                    //
                    // Reset the current directory if there is a leftover dialog from the begin flight menu
                    //
                    string assemblyPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
                    Directory.SetCurrentDirectory(assemblyPath);

                    //
                    // Set the window titles depending on the serial numbers and probe type
                    //
                    if (Settings.Default.iMetSerialNumber.Length > 0)
                    {
                        radiosondeGroupBox.Text = string.Format("Radiosonde Plots (iMet #: {0})", Settings.Default.iMetSerialNumber);
                    }

                    if (Settings.Default.ozoneSerialNumber.Length > 0)
                    {
                        ozonesondeGroupBox.Text = string.Format("Ozonesonde Plots (sonde #: {0})", Settings.Default.ozoneSerialNumber);
                    }

                    //
                    // Enable the force flight mode menu item
                    //
                    forceFlightModeToolStripMenuItem.Enabled = true;

                    //
                    // Start the NMEA serial port if required
                    //
                    if (Settings.Default.enableGPSOutput)
                    {
                        gpsNMEAOutputSerialPort.PortName = Settings.Default.gpsOutputPort;
                        // If the configured port cannot be opened, Open throws. That exception is
                        // not a SocketException, so it reaches the general catch below, which
                        // shows the error and closes the form.
                        gpsNMEAOutputSerialPort.Open();
                    }

                    //
                    // Setup the display checkbox
                    //
                    enableDataDisplayCheckBox.Checked = cf.EnableDataDisplayInitially;
                    enableDataPlottingCheckBox.Checked = cf.EnableDataDisplayInitially;

                    //
                    // If we have plugins loaded, then make the plugin data viewer and show it...
                    //
                    if (PluginLoader.EnabledPluginList.Count > 0)
                    {
                        // The plugin window is only created when at least one plugin is enabled.
                        // The menu item added below reuses this same window instance rather than
                        // creating a new one.
                        pluginDataViewer = new PluginInstrumentDataWindow();
                        pluginDataViewer.Show();

                        //
                        // Also, put the button in the options menu to show the plugin data viewer again if it is closed...
                        //
                        ToolStripItem menuItem = new ToolStripMenuItem("Show Plugin Instrument Data...");
                        menuItem.Click += (s, e) => { pluginDataViewer.Show(); };
                        optionsToolStripMenuItem.DropDownItems.Add(menuItem);
                    }

                    //
                    // Initialize the packet processing thread
                    //
                    packetProcessor = new PacketProcessor(cf.ProgramSettings, thermistorCalibrations, cf.ForceInitialLaunchDetect, cf.UseSurfacePressureForGeopotInit);
                    // Every callback is assigned before StartDataCollection, so the processor has
                    // its targets as soon as packets begin arriving. InvokingControl is given this
                    // form, and the callbacks here marshal themselves onto its UI thread.
                    packetProcessor.InvokingControl = this;
                    packetProcessor.UpdatedData = UpdatedData;
                    packetProcessor.SetTime = SetTime;
                    packetProcessor.SetTitle = SetTitle;
                    packetProcessor.SetStatus = SetStatus;
                    packetProcessor.GPSNMEAOutput = GPSNMEAOutput;
                    packetProcessor.FlightModeEntered = FlightModeEntered;
                    packetProcessor.UpdateReprocessingProgress = UpdateReprocessingProgress;
                    packetProcessor.ReprocessingFinished = DoneReprocessing;
                    packetProcessor.ThreadFinished = WorkerThreadFinished;

                    //
                    // Start the data collection
                    //
                    threadCloseFinished = false;
                    packetProcessor.StartDataCollection();
                }
                else
                {
                    // The form stays open after a cancelled configuration. No processor exists, so
                    // no data callbacks will arrive.
                    ErrorStatusHandler.ReportStatus("Configuration cancelled");
                }
            }
            catch (SocketException excep)
            {
                // A socket failure is reported together with the configured server address and
                // port, and the form stays open. Any other exception shows a message box, reports
                // the message and closes the form.
                threadCloseFinished = true;
                ErrorStatusHandler.ReportError("Error connecting to server (" + Settings.Default.serverAddress
                                               + ":" + Settings.Default.serverPort.ToString() + "):\n\n" + excep.ToString());
            }
            catch (Exception excep)
            {
                MessageBox.Show(this, excep.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ErrorStatusHandler.ReportError("Error initializing client: " + excep.Message);
                Close();
            }
        }

        //
        // Copy a data packet to the global data structure
        //
        private void UpdatedData(PTUXData ptuxData, GPSData gpsxData, OzoneData ozoneData, HygroData hygroData, double pressure, double altitude)
        {
            // The processor invokes this callback off the UI thread. BeginInvoke queues the same
            // call with the same arguments on the form's thread and returns without waiting, so
            // the worker is not blocked by UI work. The queued call re-enters with InvokeRequired
            // false and continues below.
            if (InvokeRequired)
            {
                BeginInvoke(new PacketProcessor.UpdatedDataDelegate(UpdatedData), new object[] { ptuxData, gpsxData, ozoneData, hygroData, pressure, altitude });
                return;
            }

            // Each packet is handed to its updater only when its data is initialized and has not
            // already been output. The shared pressure and altitude are passed unchanged to every
            // updater as the plotting coordinates.
            if (ptuxData.PacketDataInitialized && !ptuxData.PacketDataAlreadyOutput)
            {
                UpdatedPTUXData(ptuxData, pressure, altitude);
            }
            if (gpsxData.PacketDataInitialized && !gpsxData.PacketDataAlreadyOutput)
            {
                UpdatedGPSXData(gpsxData, pressure, altitude);
            }
            if (ozoneData.PacketDataInitialized && !ozoneData.PacketDataAlreadyOutput)
            {
                UpdatedOzoneData(ozoneData, pressure, altitude);
            }
            if (hygroData.PacketDataInitialized && !hygroData.PacketDataAlreadyOutput)
            {
                UpdatedHygroData(hygroData, pressure, altitude);
            }

            // The pressure comparisons need calculated values, not just received data, from both
            // instruments, and any pair involving GPS also needs a good fix. For example, a PTUX
            // pressure of 850.4 and a GPS pressure of 849.9 add 0.5 mb to the radiosonde-minus-GPS
            // series.
            if (enableDataPlottingCheckBox.Checked)
            {
                TimeSpan elapsedTime = packetProcessor.ElapsedUTCTime;
                bool inAscent = packetProcessor.InAscent;

                //
                // Add to the calculation comparison plot
                //
                if (ptuxData.PacketCalcsInitialized && !ptuxData.PacketDataAlreadyOutput && gpsxData.PacketCalcsInitialized && !gpsxData.PacketDataAlreadyOutput && gpsxData.GoodGPSFix())
                {
                    pressureDiffPlot.AddPoint(PLOT_INDEX_RADIOSONDE_MINUS_GPS_PRESSURE, elapsedTime, pressure, altitude, ptuxData.Pressure - gpsxData.GPSPressure, inAscent);
                }
                // The two hygrometer comparisons are checked independently. A hygrometer packet
                // with no valid GPS fix still adds the radiosonde-minus-hygrometer point.
                if (hygroData.PacketCalcsInitialized && !hygroData.PacketDataAlreadyOutput)
                {
                    if (ptuxData.PacketCalcsInitialized && !ptuxData.PacketDataAlreadyOutput)
                    {
                        pressureDiffPlot.AddPoint(PLOT_INDEX_RADIOSONDE_MINUS_HYGRO_PRESSURE, elapsedTime, pressure, altitude, ptuxData.Pressure - hygroData.Pressure, inAscent);
                    }
                    if (gpsxData.PacketCalcsInitialized && !gpsxData.PacketDataAlreadyOutput && gpsxData.GoodGPSFix())
                    {
                        pressureDiffPlot.AddPoint(PLOT_INDEX_HYGRO_MINUS_GPS_PRESSURE, elapsedTime, pressure, altitude, hygroData.Pressure - gpsxData.GPSPressure, inAscent);
                    }
                }
            }
        }

        //
        // Update the PTUX data
        //
        private void UpdatedPTUXData(PTUXData ptuxData, double pressure, double altitude)
        {
            // Elapsed time and ascent state come from the processor at the moment of the update,
            // not from the packet, so every point added in this call shares the same time and
            // ascent flag.
            TimeSpan elapsedTime = packetProcessor.ElapsedUTCTime;
            bool inAscent = packetProcessor.InAscent;

            //
            // Copy the data to the display
            //
            if (enableDataDisplayCheckBox.Checked)
            {
                // Altitude is formatted with no decimals, so 1234.6 is shown as 1235. The other
                // fields use two or three decimal places.
                iMetAltitudeLabel.Text = string.Format("{0:0.}", ptuxData.Altitude);
                iMetPressureLabel.Text = string.Format("{0:0.00}", ptuxData.Pressure);
                iMetAirTemperatureLabel.Text = string.Format("{0:0.00}", ptuxData.Temperature);
                iMetPotentialTemperatureLabel.Text = string.Format("{0:0.000}", ptuxData.Theta);
                iMetHumidityLabel.Text = string.Format("{0:0.00}", ptuxData.Humidity);
                iMetFrostpointTemperatureLabel.Text = string.Format("{0:0.00}", ptuxData.Frostpoint);
                iMetWaterVaporMixingRatioLabel.Text = string.Format("{0:0.00}", ptuxData.WaterVaporMixingRatio);
                iMetTotalColumnWaterLabel.Text = string.Format("{0:0.00}", ptuxData.TotalColumnWaterLiquid);
                iMetInternalTemperatureLabel.Text = string.Format("{0:0.00}", ptuxData.InternalTemperature);
                iMetBatteryVoltageLabel.Text = string.Format("{0:0.00}", ptuxData.BatteryVoltage);
                iMetAscentRateLabel.Text = string.Format("{0:0.00}", ptuxData.AscentRate);
                // Invalidating the group box makes it repaint with the new label text.
                radiosondeGroupBox.Invalidate();

                // The arrow has a dead band of ±0.25 m/s. A rate of 0.1 hides the arrow, 0.3 shows
                // the up arrow, and -0.3 shows the down arrow. A rate of exactly 0.25 or -0.25
                // counts as moving.
                if (ptuxData.AscentRate >= 0.25)
                {
                    verticalDirectionPictureBox.Image = Resources.arrowup;
                    verticalDirectionPictureBox.Visible = true;
                }
                else if (ptuxData.AscentRate <= -0.25)
                {
                    verticalDirectionPictureBox.Image = Resources.arrowdown;
                    verticalDirectionPictureBox.Visible = true;
                }
                else
                {
                    verticalDirectionPictureBox.Visible = false;
                }
            }

            //
            // Update the plots
            //
            if (enableDataPlottingCheckBox.Checked)
            {
                // Each point is stored with elapsed time, pressure, altitude, the measured value
                // and the ascent flag.
                double pressurePlotValue = pressure;
                double altitudePlotValue = altitude;

                // MultiPlots take a series index before the point, while SinglePlots take the
                // point directly.
                altitudePlot.AddPoint(PLOT_INDEX_RADIOSONDE_ALTITUDE, elapsedTime, pressurePlotValue, altitudePlotValue, ptuxData.Altitude, inAscent);

                radiosondeAirTemperaturePlot.AddPoint(elapsedTime, pressurePlotValue, altitudePlotValue, ptuxData.Temperature, inAscent);
                radiosondePotentialTemperaturePlot.AddPoint(elapsedTime, pressurePlotValue, altitudePlotValue, ptuxData.Theta, inAscent);
                humidityPlot.AddPoint(PLOT_INDEX_RADIOSONDE_HUMIDITY, elapsedTime, pressurePlotValue, altitudePlotValue, ptuxData.Humidity, inAscent);
                hygroFrostpointPlot.AddPoint(PLOT_INDEX_RADIOSONDE_FROSTPOINT, elapsedTime, pressurePlotValue, altitudePlotValue, ptuxData.Frostpoint, inAscent);
                // PTUX air temperature is plotted twice: on its own plot and as the ambient
                // temperature series beside the frostpoint values.
                hygroFrostpointPlot.AddPoint(PLOT_INDEX_RADIOSONDE_AMBIENT_TEMPERATURE, elapsedTime, pressurePlotValue, altitudePlotValue, ptuxData.Temperature, inAscent);
                radiosondeMixingRatioPlot.AddPoint(PLOT_INDEX_RADIOSONDE_MIXING_RATIO, elapsedTime, pressurePlotValue, altitudePlotValue, ptuxData.WaterVaporMixingRatio, inAscent);
                totalColumnWaterPlot.AddPoint(PLOT_INDEX_RADIOSONDE_TOTAL_COLUMN_WATER, elapsedTime, pressurePlotValue, altitudePlotValue, ptuxData.TotalColumnWaterLiquid, inAscent);
                radiosondeInternalTemperaturePlot.AddPoint(elapsedTime, pressurePlotValue, altitudePlotValue, ptuxData.InternalTemperature, inAscent);
                radiosondeBatteryVoltagePlot.AddPoint(elapsedTime, pressurePlotValue, altitudePlotValue, ptuxData.BatteryVoltage, inAscent);
                radiosondeAscentRatePlot.AddPoint(PLOT_INDEX_RADIOSONDE_ASCENT_RATE, elapsedTime, pressurePlotValue, altitudePlotValue, ptuxData.AscentRate, inAscent);

                //
                // Only display the a limited number of plot points
                //
                if (radiosondeAirTemperaturePlot.NumPlotPoints() > MAX_NUM_PLOT_POINTS)
                {
                    ReduceAllPlotPoints();
                }
            }
        }

        //
        // Update the GPSX data
        //
        private void UpdatedGPSXData(GPSData gpsxData, double pressure, double altitude)
        {
            // The processor's current UTC date is read once. It is used below only to supply the
            // year, month and day when building a displayable time from the packet's hour, minute
            // and second.
            DateTime utcTime = packetProcessor.DateTime;
            TimeSpan elapsedTime = packetProcessor.ElapsedUTCTime;
            bool inAscent = packetProcessor.InAscent;

            if (enableDataDisplayCheckBox.Checked)
            {
                gpsLatitudeLabel.Text = string.Format("{0:0.00000}", gpsxData.Latitude);
                gpsLongitudeLabel.Text = string.Format("{0:0.00000}", gpsxData.Longitude);
                gpsAltitudeLabel.Text = string.Format("{0:0.0}", gpsxData.Altitude);
                gpsPressureLabel.Text = string.Format("{0:0.0}", gpsxData.GPSPressure);
                // Latitude and longitude are shown to five decimal places, and the satellite count
                // is shown as a whole number.
                gpsNumSatsLabel.Text = string.Format("{0:d}", gpsxData.NumSats);
                // The DateTime constructor throws on an hour, minute or second out of range, so
                // bad GPS time shows "Invalid" instead of ending the update. The packet date is
                // used only to build a valid DateTime, since only the time is displayed.
                if (gpsxData.Hour >= 0 && gpsxData.Hour < 24 && gpsxData.Minute >= 0 && gpsxData.Minute < 60 && gpsxData.Second >= 0 && gpsxData.Second < 60)
                {
                    DateTime time = new DateTime(utcTime.Year, utcTime.Month, utcTime.Day, gpsxData.Hour, gpsxData.Minute, gpsxData.Second);
                    gpsTimeLabel.Text = time.ToShortTimeString();
                }
                else
                {
                    gpsTimeLabel.Text = "Invalid";
                }
                gpsWindSpeedLabel.Text = string.Format("{0:0.00}", gpsxData.WindSpeed);
                gpsWindDirectionLabel.Text = string.Format("{0:0.0}", gpsxData.WindDirection);
                gpsHeadingLabel.Text = string.Format("{0:0.0}", gpsxData.HeadingFromLaunch);
                gpsElevAngleLabel.Text = string.Format("{0:0.0}", gpsxData.ElevationAngleFromLaunch);
                gpsDistanceLabel.Text = string.Format("{0:0.0}", gpsxData.DistanceFromLaunch);
                gpsAscentRateLabel.Text = string.Format("{0:0.00}", gpsxData.AscentRate);

                // Only the landing point and time left are shown here. The turn point and percent
                // of actual winds are discarded.
                packetProcessor.LandingPointPredictor.GetPredictionVariablesThreadSafe(out double _, out double _, out double landingLatitude,
                                                                                       out double landingLongitude, out double timeLeft, out float _);
                gpsLandingLatitudeLabel.Text = string.Format("{0:0.00000}", landingLatitude);
                gpsLandingLongitudeLabel.Text = string.Format("{0:0.00000}", landingLongitude);
                // The time left is divided by 60 before display, so a value of 1530 is shown as
                // 25.50.
                gpsTimeToLandingLabel.Text = string.Format("{0:0.00}", timeLeft / 60.0);

                // Invalidating the GPS group box makes it repaint with the updated values.
                gpsGroupBox.Invalidate();
            }

            //
            // Update the plots
            //
            if (enableDataPlottingCheckBox.Checked)
            {
                double altitudePlotValue = altitude;
                double pressurePlotValue = pressure;

                // Positions, map data and the GPS ascent rate are only plotted with a good fix.
                // The radiosonde ascent rate in UpdatedPTUXData has no such gate.
                if (gpsxData.GoodGPSFix())
                {
                    // An altitude of exactly 0.0 is skipped even when the fix is good. It is
                    // treated as no reading rather than plotted at ground level.
                    if (gpsxData.Altitude != 0.0)
                    {
                        altitudePlot.AddPoint(PLOT_INDEX_GPS_ALTITUDE, elapsedTime, pressurePlotValue, altitudePlotValue, gpsxData.Altitude, inAscent);
                    }
                    // Whichever map window was created at load receives the same position, wind
                    // direction, heading and elevation angle. The other field stays null and is
                    // skipped.
                    if (mapper != null)
                    {
                        mapper.AddData(gpsxData.Latitude, gpsxData.Longitude, gpsxData.Altitude, inAscent);
                        mapper.SetWindDirection(gpsxData.WindDirection);
                        mapper.SetBalloonHeading(gpsxData.HeadingFromLaunch);
                        mapper.SetBalloonElevationAngle(gpsxData.ElevationAngleFromLaunch);
                    }
                    if (mapperSouthPole != null)
                    {
                        mapperSouthPole.AddData(gpsxData.Latitude, gpsxData.Longitude, gpsxData.Altitude, inAscent);
                        mapperSouthPole.SetWindDirection(gpsxData.WindDirection);
                        mapperSouthPole.SetBalloonHeading(gpsxData.HeadingFromLaunch);
                        mapperSouthPole.SetBalloonElevationAngle(gpsxData.ElevationAngleFromLaunch);
                    }
                    radiosondeAscentRatePlot.AddPoint(PLOT_INDEX_GPS_ASCENT_RATE, elapsedTime, pressurePlotValue, altitudePlotValue, gpsxData.AscentRate, inAscent);
                }
                // Predicted turn and landing points are only drawn on the ordinary Mapper. The
                // south-pole map receives track data but no predictions here.
                if (mapper != null && packetProcessor.LandingPointPredictor != null)
                {
                    // This time all six prediction outputs are kept, and both the ascent and
                    // descent point lists are copied out through the thread-safe accessor.
                    packetProcessor.LandingPointPredictor.GetPredictionVariablesThreadSafe(out double turnLatitude, out double turnLongitude, out double landingLatitude,
                                                                                    out double landingLongitude, out double timeToLanding, out float percentActualWinds);
                    packetProcessor.LandingPointPredictor.GetPredictionDataListsThreadSafe(out List<(double, double, double)> ascentPredictionPoints, out List<(double, double, double)> descentPredictionPoints);
                    // The predicted trajectories and points are drawn only once the predictor has
                    // produced at least one descent point.
                    if (descentPredictionPoints.Count > 0)
                    {
                        // A NaN turn latitude means the predictor has no turn point. The flag
                        // passed on tells the map whether to draw one, while the landing point is
                        // always passed.
                        bool turnPointPresent = !double.IsNaN(turnLatitude);
                        mapper.DrawPredictedTurnAndLandingPoints(turnPointPresent, turnLatitude, turnLongitude, landingLatitude, landingLongitude, percentActualWinds);
                        // The ascent and descent lists are drawn together, each as a list of
                        // three-value tuples taken from the predictor.
                        mapper.DrawPredictedLandingTrajectories(ascentPredictionPoints, descentPredictionPoints);
                    }
                }
            }
        }
    }
}
