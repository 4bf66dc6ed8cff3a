/*
 * Loads an iMet RAW file and an optional ground pressure log, plots them against time, and lets
 * the user cut one tether run out of the RAW file and reprocess it. Loading fills balloonDataList
 * and the point lists behind the graph curves. Ctrl-click and Alt-click on the graph pick the
 * start and end samples by index. The process button then checks those indices, copies station,
 * ozone and output-name values into Properties.Settings.Default, and writes the RAW lines between
 * the two markers to a new file. It then starts a PacketProcessor, whose progress and finish
 * callbacks are sent back to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using System.IO;

using UsefulThings;
using ZedGraph;
using RadiosondeParsingLibrary;       // Standard C# mapping of Managed C++ Library

namespace SkySonde_Client
{
    public partial class TetherBatchProcessingForm : Form
    {
        // User Settings, BalloonPro/iMet PTU settings
        ProgramSettings programSettings;
        // Packet Processor
        PacketProcessor packetProcessor;

        /// <summary>
        /// Null until a RAW file loads; processing refuses to start while it is null, and the
        /// trimmed copy is read back from its FullName.
        /// </summary>
        FileInfo rawFileInfo;
        FileInfo rawConfigFileInfo;
        /// <summary>
        /// Set by LoadPressureLogFile. Processing needs it only when the "Press. Log + iMet TU"
        /// option is checked.
        /// </summary>
        FileInfo pressureLogFileInfo;

        /// <summary>
        /// These lists are bound to the graph curves in the constructor, so clearing or adding to
        /// them changes the plot. X values are OLE Automation dates in days, which is what the Date
        /// axis and the marker code expect.
        /// </summary>
        ZedGraph.PointPairList balloonPressureDataPointPairList = new PointPairList();
        ZedGraph.PointPairList balloonTemperatureDataPointPairList = new PointPairList();
        ZedGraph.PointPairList pressureLogDataPointPairList = new PointPairList();

        /// <summary>
        /// One decoded PTU sample. It is appended in the same handler as the pressure point, so
        /// index i here and index i in balloonPressureDataPointPairList are the same sample; marker
        /// indices picked on the plot rely on this.
        /// </summary>
        private class BalloonData
        {
            public DateTime dateTime;
            public double pressure;
            public double temperature;
            public double humidity;

            public BalloonData(DateTime dateTime, double pressure, double temperature, double humidity)
            {
                this.dateTime = dateTime;
                this.pressure = pressure;
                this.temperature = temperature;
                this.humidity = humidity;
            }
        }

        List<BalloonData> balloonDataList = new List<BalloonData>();

        /// <summary>
        /// Last whole percent shown; -1 makes the first progress call always update the label.
        /// </summary>
        int prevProgress = -1;

        /// <summary>
        /// Created once in the constructor and added to the pane; the mouse handler only moves them
        /// and toggles visibility.
        /// </summary>
        ArrowObj startMarker;
        ArrowObj endMarker;

        /// <summary>
        /// -1 means the marker is not set, and LoadRAWFile resets both to -1. Before any load they
        /// hold 0, but processing first rejects a missing RAW file.
        /// </summary>
        int startBalloonIndex;
        int endBalloonIndex;
        ThermistorCalibrations thermistorCalibrations;
        /// <summary>
        /// Packet IDs compared with the hex byte read from characters 2–3 of each RAW packet
        /// string.
        /// </summary>
        const byte PACKET_PTU = 1;
        const byte PACKET_PTUX = 4;


        string previousFlightName = "";     // this is so that a warning can be displayed if someone tries to rerun the same flight

        public TetherBatchProcessingForm()
        {
            // Helper setup runs before the culture is taken from FileHelper.InvariantCultureInfo.
            FileHelper.FileHelperSetup();

            // Every DateTime.Parse and double.Parse in this form runs on this thread, so they all
            // use this culture rather than the machine's regional format.
            Thread.CurrentThread.CurrentCulture = FileHelper.InvariantCultureInfo;
            Thread.CurrentThread.CurrentUICulture = FileHelper.InvariantCultureInfo;

            InitializeComponent();
            try                                 // Start a pipe to other threads for the ErrorStatusHandler & callback
            {
                // Status callbacks may arrive on any thread. Messages are dropped while the form
                // has no handle or is hidden. From another thread they are posted with
                // BeginInvoke, so the caller does not wait for the UI.
                ErrorStatusHandler.CallbackShowStatusMessage = delegate(string message)
                {
                    if (!IsHandleCreated) return;
                    if (!Visible) return;
                    if (InvokeRequired)
                    {
                        // Checked again just before BeginInvoke, because BeginInvoke throws if the
                        // control has no handle.
                        if (!IsHandleCreated) return;
                        BeginInvoke(new UsefulDelegates.ReportMessageBoolDelegate(ToolStripStatusUpdate_NOT_TREAD_SAFE), message, false);
                    }
                    else
                        ToolStripStatusUpdate_NOT_TREAD_SAFE(message, false);
                };
                // Same path as the status callback, but passes true so the label turns red and the
                // error viewer opens.
                ErrorStatusHandler.CallbackShowErrorMessage = delegate(string message)
                {
                    if (!IsHandleCreated) return;
                    if (!Visible) return;
                    if (InvokeRequired)
                    {
                        if (!IsHandleCreated) return;
                        BeginInvoke(new UsefulDelegates.ReportMessageBoolDelegate(ToolStripStatusUpdate_NOT_TREAD_SAFE), message, true);
                    }
                    else
                        ToolStripStatusUpdate_NOT_TREAD_SAFE(message, true);
                };
            }
            catch (Exception ex)
            {
                // Without the handlers the form cannot report status, so it closes after showing
                // the exception.
                MessageBox.Show("Error initializing error/status handler: " + ex.ToString());
                this.Close();
            }

            programSettings = new ProgramSettings();
            thermistorCalibrations = new ThermistorCalibrations();

            zedGraphControl1.GraphPane.Title.IsVisible = false;
            zedGraphControl1.GraphPane.Legend.IsVisible = false;
            zedGraphControl1.GraphPane.XAxis.Title.Text = "Time [GMT]";
            zedGraphControl1.GraphPane.XAxis.Type = AxisType.Date;
            zedGraphControl1.GraphPane.YAxis.Title.Text = "Pressure [mb]";
            // Pressure falls with height, so a reversed axis plots higher pressure lower on the
            // graph.
            zedGraphControl1.GraphPane.YAxis.Scale.IsReverse = true;
            // Temperature has its own right-hand axis because its range differs from pressure in
            // mb.
            zedGraphControl1.GraphPane.Y2Axis.IsVisible = true;
            zedGraphControl1.GraphPane.Y2Axis.Title.Text = "Temperature [deg C]";

            LineItem balloonPCurve = zedGraphControl1.GraphPane.AddCurve("balloon pressure vs time", balloonPressureDataPointPairList, Color.Blue, SymbolType.Circle);
            balloonPCurve.Line.Width = 1;
            balloonPCurve.Symbol.Fill = new Fill(Color.Blue);
            balloonPCurve.Symbol.Fill.IsVisible = true;
            balloonPCurve.Symbol.Size = 3;
            LineItem pressureLogCurve = zedGraphControl1.GraphPane.AddCurve("ground pressure log vs time", pressureLogDataPointPairList, Color.Purple, SymbolType.Circle);
            pressureLogCurve.Line.Width = 1;
            pressureLogCurve.Symbol.Fill = new Fill(Color.Purple);
            pressureLogCurve.Symbol.Fill.IsVisible = true;
            pressureLogCurve.Symbol.Size = 3;
            // Only this curve sets IsY2Axis; both pressure curves share the left axis.
            LineItem balloonTCurve = zedGraphControl1.GraphPane.AddCurve("balloon temperature vs time", balloonTemperatureDataPointPairList, Color.Green, SymbolType.Circle);
            balloonTCurve.IsY2Axis = true;
            balloonTCurve.Line.Width = 1;
            balloonTCurve.Symbol.Fill = new Fill(Color.Green);
            balloonTCurve.Symbol.Fill.IsVisible = true;
            balloonTCurve.Symbol.Size = 3;

            // Both arrows are hidden until a click places them at a balloon pressure point.
            startMarker = new ArrowObj(Color.Green, 18, 0, 0.001, 0, 0);
            endMarker = new ArrowObj(Color.Red, 18, 0, 0.001, 0, 0);
            zedGraphControl1.GraphPane.GraphObjList.Add(startMarker);
            zedGraphControl1.GraphPane.GraphObjList.Add(endMarker);
            startMarker.IsVisible = false;
            endMarker.IsVisible = false;

            // Re-applies the default source option so the pressure log replaces the balloon's
            // ground pressure unless the user picks otherwise.
            pressLogAndIMetRadioButton.Checked = true;
            firstIMetRadioButton.Checked = false;
        }

        /// <summary>
        /// Errors turn the progress label red and open the error viewer; plain status turns it back
        /// to black. It touches controls directly, so only the UI thread may call it.
        /// </summary>
        private void ToolStripStatusUpdate_NOT_TREAD_SAFE(string message, bool isError)
        {
            if (isError)
            {
                progressLabel.ForeColor = Color.Red;
                ErrorStatusHandler.ShowViewerForm(true);
            }
            else
            {
                progressLabel.ForeColor = Color.Black;
            }
            progressLabel.Text = message;
        }

        /// <summary>
        /// Loads the balloon's PTU(X) samples of a RAW file into balloonDataList and the pressure
        /// and temperature curves, and clears the markers, which must then be set again.
        /// </summary>
        private void LoadRAWFile(string rawFilename)
        {
            // Any exception stops the load and is shown in a message box. The lists keep whatever
            // was parsed before the failure.
            try
            {
                rawFileInfo = new FileInfo(rawFilename);
                rawFilenameLabel.Text = rawFileInfo.Name;

                // Old samples and markers are cleared first. Indices into the previous file would
                // otherwise point at unrelated samples in the new one.
                balloonDataList.Clear();
                balloonPressureDataPointPairList.Clear();
                balloonTemperatureDataPointPairList.Clear();
                startBalloonIndex = -1;
                endBalloonIndex = -1;
                startMarker.IsVisible = false;
                endMarker.IsVisible = false;

                IMet1Parser parser = new IMet1Parser();
                // One handler appends to all three lists for each decoded PTU, which keeps the
                // list and the pressure curve the same length and in the same order.
                parser.PTUReceived += (dt, ptu) =>
                {
                    balloonDataList.Add(new BalloonData(dt, ptu.Pressure, ptu.Temperature, ptu.Humidity));
                    balloonPressureDataPointPairList.Add(dt.ToOADate(), ptu.Pressure);
                    balloonTemperatureDataPointPairList.Add(dt.ToOADate(), ptu.Temperature);
                };

                using StreamReader sr = new StreamReader(new FileStream(rawFilename, FileMode.Open, FileAccess.Read));
                char[] comma = { ',' };
                while (!sr.EndOfStream)
                {
                    string[] subStrings = sr.ReadLine().Split(comma);
                    // RAW lines are date, time, packet; only the PTU(X) packets are decoded.
                    if (subStrings.Length == 3)
                    {
                        string packetStr = subStrings[2].Trim();
                        // A packet string under 4 characters cannot hold the ID at offset 2, so
                        // the line is skipped.
                        if (packetStr.Length < 4)
                            continue;
                        // For example, if characters 2–3 are "04", packetID is 4 and matches
                        // PACKET_PTUX. Non-hex characters throw and end the whole load.
                        byte packetID = byte.Parse(packetStr.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                        if (packetID == PACKET_PTU || packetID == PACKET_PTUX)
                        {
                            // The date and time fields are joined and parsed with the thread
                            // culture set in the constructor.
                            DateTime dt = DateTime.Parse(subStrings[0].Trim() + " " + subStrings[1].Trim());
                            parser.ParsePacket(dt, packetStr);
                        }
                    }
                }
                // Closed explicitly before rescaling. The using declaration disposes it again when
                // the method exits.
                sr.Close();

                // Rescales the axes around the new balloon data and redraws.
                scaleToBalloonDataButton_Click(null, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.ToString(), "RAW Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reads lines of "date, time, pressure" into the log curve. Lines with any other field
        /// count are skipped; an unparsable value aborts the rest of the file.
        /// </summary>
        private void LoadPressureLogFile(string logFilename)
        {
            try
            {
                pressureLogFileInfo = new FileInfo(logFilename);
                pressureLogFilenameLabel.Text = pressureLogFileInfo.Name;

                using StreamReader sr = new StreamReader(new FileStream(logFilename, FileMode.Open, FileAccess.Read));
                char[] comma = { ',' };
                pressureLogDataPointPairList.Clear();
                while (!sr.EndOfStream)
                {
                    string[] subStrings = sr.ReadLine().Split(comma);
                    if (subStrings.Length == 3)
                    {
                        string dateStrUTC = subStrings[0].Trim();
                        string timeStrUTC = subStrings[1].Trim();
                        double pressure = double.Parse(subStrings[2].Trim());
                        DateTime dt = DateTime.Parse(dateStrUTC + " " + timeStrUTC);
                        pressureLogDataPointPairList.Add(dt.ToOADate(), pressure);
                    }              
                }
                // With balloon data present, the view stays fitted to the balloon run; otherwise
                // the axes simply autoscale to the log.
                if (balloonDataList.Count > 0)
                {
                    scaleToBalloonDataButton_Click(null, null);
                }
                else
                {
                    zedGraphControl1.GraphPane.AxisChange();
                    zedGraphControl1.Refresh();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.ToString(), "P Log Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Each dropped file is routed by name. ".raw" and ".txt" are matched case-sensitively, and
        /// a log must contain "PressureLog" somewhere in its full path.
        /// </summary>
        private void TetherBatchProcessingForm_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                Cursor.Current = Cursors.WaitCursor;
                string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string sString in fileNames)
                {
                    if (sString.EndsWith(".raw"))
                    {
                        LoadRAWFile(sString);
                    }
                    else if (sString.EndsWith(".txt") && sString.Contains("PressureLog"))
                    {
                        LoadPressureLogFile(sString);
                    }
                    else
                    {
                        MessageBox.Show(this, "Invalid type of file: " + sString, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Without the Copy effect, the form never receives the DragDrop event.
        /// </summary>
        private void TetherBatchProcessingForm_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }  

        /// <summary>
        /// Updated from key events on the graph. MouseEnter gives the graph focus so that those
        /// events reach it.
        /// </summary>
        bool ctrlDown = false;
        bool altDown = false;

        /// <summary>
        /// Finds the balloon sample nearest in time to the click, ignoring the vertical position,
        /// with a linear scan. When Ctrl and Alt are both held, Ctrl wins and the start marker
        /// moves.
        /// </summary>
        private bool zedGraphControl1_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            if (ctrlDown || altDown)
            {
                if (balloonPressureDataPointPairList.Count > 0)
                {
                    double balloonP_xVal, balloonP_yVal;
                    // Converts the click pixel into data coordinates on the primary axes; only the
                    // X value (time) is used.
                    zedGraphControl1.GraphPane.ReverseTransform(new PointF(e.X, e.Y), out balloonP_xVal, out balloonP_yVal);
                    double minDist = double.MaxValue;
                    int iMinIndex = 0;
                    for (int i = 0; i < balloonPressureDataPointPairList.Count; i++)
                    {
                        double xVal = balloonPressureDataPointPairList[i].X;
                        double dist = Math.Abs(balloonP_xVal - xVal);
                        if (dist < minDist)
                        {
                            minDist = dist;
                            iMinIndex = i;
                        }
                    }

                    if (ctrlDown)
                    {
                        // The marker sits on the chosen sample's pressure point, and its index is
                        // what processing uses later.
                        startMarker.Location.X = balloonPressureDataPointPairList[iMinIndex].X;
                        startMarker.Location.Y = balloonPressureDataPointPairList[iMinIndex].Y;
                        startMarker.IsVisible = true;
                        zedGraphControl1.Refresh();
                        startBalloonIndex = iMinIndex;
                        DateTime dt = DateTime.FromOADate(balloonPressureDataPointPairList[iMinIndex].X);
                        startDateTimeLabel.Text = dt.ToShortDateString() + " " + dt.ToLongTimeString();
                    }
                    else // alt is down
                    {
                        endMarker.Location.X = balloonPressureDataPointPairList[iMinIndex].X;
                        endMarker.Location.Y = balloonPressureDataPointPairList[iMinIndex].Y;
                        endMarker.IsVisible = true;
                        zedGraphControl1.Refresh();
                        endBalloonIndex = iMinIndex;
                        DateTime dt = DateTime.FromOADate(balloonPressureDataPointPairList[iMinIndex].X);
                        endDateTimeLabel.Text = dt.ToShortDateString() + " " + dt.ToLongTimeString();
                    }
                }
            }

            // Returning false lets ZedGraph go on with its own mouse handling.
            return false;
        }

        private void zedGraphControl1_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyEventArgs reports the modifiers held at that moment, so releasing Ctrl gives a
            // KeyUp with Control false, which clears the flag.
            ctrlDown = e.Control;
            altDown = e.Alt;
        }

        private void zedGraphControl1_KeyUp(object sender, KeyEventArgs e)
        {
            ctrlDown = e.Control;
            altDown = e.Alt;
        }

        private void zedGraphControl1_MouseEnter(object sender, EventArgs e)
        {
            zedGraphControl1.Focus();
        }

        /// <summary>
        /// Called by the PacketProcessor, possibly off the UI thread; it re-posts itself onto the
        /// UI thread. The label changes only when the whole percent changes: 12.3 and 12.9 both
        /// truncate to 12, so the second call does nothing.
        /// </summary>
        private void UpdateReprocessingProgress(float percent)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new PacketProcessor.UpdateReprocessingDelegate(UpdateReprocessingProgress), new object[] { percent });
            }
            else
            {
                int iProgress = (int)percent;
                if (iProgress != prevProgress)
                {
                    progressLabel.Text = String.Format("Progress: {0:d}%", iProgress);
                    prevProgress = iProgress;
                }
            }
        }

        /// <summary>
        /// Runs the processor's two cleanup calls on the UI thread in this order, then reports the
        /// flight name taken from the settings.
        /// </summary>
        private void ReprocessingFinished()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new PacketProcessor.VoidParameterDelegate(ReprocessingFinished));
            }
            else
            {
                packetProcessor.StartCleanup();
                packetProcessor.FinishCleanup();

                progressLabel.Text = "Progress: finished processing " + Properties.Settings.Default.balloonProFlightName;
            }
        }

        private void processSingleTetherButton_Click(object sender, EventArgs e)
        {
            // Verify we have all of the settings
            try
            {
                // All checks throw into the catch below. That shows the message and returns before
                // any setting or file is written.
                if (rawFileInfo == null)
                {
                    throw new Exception("No raw file loaded");
                }
                if (startBalloonIndex == -1 || endBalloonIndex == -1)
                {
                    throw new Exception("You need to set the start/end markers first");
                }
                // Compares sample indices, not times, so start must come earlier in file order
                // than end.
                if (startBalloonIndex >= endBalloonIndex)
                {
                    throw new Exception("Start date/time marker must be before the end date/time marker");
                }
                if (balloonPressureDataPointPairList.Count != balloonDataList.Count)
                {
                    throw new Exception("Balloon data count mismatch");
                }
                // The lowercased, trimmed name must have at least 2 characters. It is compared
                // with the name from the last run that started successfully.
                string flightNameLower = flightNameTextBox.Text.ToLower().Trim();
                if (flightNameLower.Length <= 1)
                {
                    throw new Exception("Invalid flight name");
                }
                if (flightNameLower == previousFlightName)
                {
                    // Any answer but Yes aborts through the catch.
                    if (MessageBox.Show(this, "Warning: flight name unchanged from previous run.  You might want to add a suffix first.  Proceed?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Error) != DialogResult.Yes)
                    {
                        throw new Exception("Flight number duplicate.  Change before trying again.  ");
                    }
                }

                // Populate settings
                // BalloonPro Settings

                Properties.Settings.Default.balloonProFlightName = flightNameTextBox.Text.ToLower().Trim();
                // A blank or malformed number in any text box throws here. Assignments made before
                // that point stay in Properties.Settings.Default, but no file is written.
                Properties.Settings.Default.iMetSerialNumber = radiosondeIDTextBox.Text.Trim();
                Properties.Settings.Default.stationLatitude = double.Parse(stationLatitudeTextBox.Text);
                Properties.Settings.Default.stationLongitude = double.Parse(stationLongitudeTextBox.Text);
                Properties.Settings.Default.stationAltitude = double.Parse(stationAltitudeTextBox.Text);

                Properties.Settings.Default.ozoneSerialNumber = ozoneSerialNumberTextBox.Text;
                Properties.Settings.Default.ozoneCellBackground = double.Parse(ozoneCellBackgroundTextBox.Text);
                Properties.Settings.Default.ozonePumpFlowrate = double.Parse(ozonePumpFlowrateTextBox.Text);
                Properties.Settings.Default.ozoneRHFlowrateCorrection = double.Parse(ozoneRHCorrectionTextBox.Text);

                // Fixed values for this kind of run, set on every press regardless of earlier
                // settings.
                Properties.Settings.Default.startAtDifferentDateTime = false;
                Properties.Settings.Default.dataSource = "RAW File";

                // The pump efficiency correction named in the settings, as the configuration dialog sets it.
                ProgramSettings.PumpEfficiencyCorrection pec = programSettings.PumpEffCorrectionList.Find(c => c.Name == Properties.Settings.Default.pumpEfficiencyCorrection);
                // A cubic correction is built from four coefficients; otherwise from paired
                // pressure and correction arrays.
                if (pec.IsCubicPoly)
                {
                    programSettings.PumpEff = new PumpEfficiency.CubicCoeffPumpEfficiency(pec.Name, pec.Description, pec.PC0, pec.PC1, pec.PC2, pec.PC3);
                }
                else
                {
                    programSettings.PumpEff = new PumpEfficiency.PressureCorrPairsPumpEfficiency(pec.Name, pec.Description, pec.Pressures, pec.Corrections);
                }

                // Surface values default to the balloon sample at the start marker. Only pressure
                // can be replaced below.
                double groundPressure = balloonDataList[startBalloonIndex].pressure;
                double groundTemperature = balloonDataList[startBalloonIndex].temperature;
                double groundHumidity = balloonDataList[startBalloonIndex].humidity;
                DateTime startDateTimeUTC = balloonDataList[startBalloonIndex].dateTime;
                DateTime endDateTimeUTC = balloonDataList[endBalloonIndex].dateTime;
                // With the log option, the ground pressure becomes the log entry nearest in time
                // to the start sample. Temperature and humidity still come from the balloon.
                if (pressLogAndIMetRadioButton.Checked)
                {
                    if (pressureLogFileInfo == null || pressureLogDataPointPairList.Count == 0)
                        throw new Exception("No pressure log data provided");
                    double convertedStartDateTime = startDateTimeUTC.ToOADate();
                    double nearestDist = double.MaxValue;
                    double nearestLogPressure = double.NaN;
                    for (int p = 0; p < pressureLogDataPointPairList.Count; p++)
                    {
                        double dist = Math.Abs(convertedStartDateTime - pressureLogDataPointPairList[p].X);
                        if (dist < nearestDist)
                        {
                            nearestDist = dist;
                            nearestLogPressure = pressureLogDataPointPairList[p].Y;
                        }
                    }
                    // 24·60·60/300 = 288, so the limit is 1/288 ≈ 0.00347 day, which is 300
                    // seconds. A nearest entry 6 minutes away fails.
                    if (nearestDist > (1.0/(24.0 * 60.0 * 60.0 / 300.0))) // 5 minutes
                        throw new Exception("Could not locate a pressure log value close enough to the start date/time");
                    else
                        groundPressure = nearestLogPressure;
                }

                Properties.Settings.Default.stationPressure = groundPressure;
                Properties.Settings.Default.stationTemperature = groundTemperature;
                Properties.Settings.Default.stationHumidity = groundHumidity;

                // Flight name, "_", a four-digit year with two-digit month and day, "_", and a
                // two-digit hour. For flight "t1" at hour 7, the name ends "_07".
                string subdirectoryName = string.Format("{0}_{1:d4}{2:d2}{3:d2}_{4:d2}", Properties.Settings.Default.balloonProFlightName, startDateTimeUTC.Year, startDateTimeUTC.Month, startDateTimeUTC.Day, startDateTimeUTC.Hour); 

                Properties.Settings.Default.outputSubdirectory = subdirectoryName + Path.DirectorySeparatorChar;

                Properties.Settings.Default.outputFileCSV = subdirectoryName + ".csv";
                Properties.Settings.Default.outputFileRAW = subdirectoryName + ".raw";
                Properties.Settings.Default.outputFileRawConfig = subdirectoryName + ".rawconfig";
                Properties.Settings.Default.outputFileFltDat = Properties.Settings.Default.balloonProFlightName + "flt.dat";
                Properties.Settings.Default.outputFilePreDat = Properties.Settings.Default.balloonProFlightName + "pre.dat";
                Properties.Settings.Default.outputFileDe1 = Properties.Settings.Default.balloonProFlightName + ".de1";
                Properties.Settings.Default.outputFileKML = subdirectoryName + ".kml";

                // Points the reprocessing input at the trimmed copy written below, inside the new
                // subdirectory.
                Properties.Settings.Default.reprocessingRAWFileName = Properties.Settings.Default.outputDirectory + Properties.Settings.Default.outputSubdirectory + Properties.Settings.Default.outputFileRAW;

                // outputDirectory is joined to the subdirectory by plain concatenation, so it must
                // already end with a directory separator.
                if (!Directory.Exists(Properties.Settings.Default.outputDirectory)) Directory.CreateDirectory(Properties.Settings.Default.outputDirectory);
                if (!Directory.Exists(Properties.Settings.Default.outputDirectory + subdirectoryName)) Directory.CreateDirectory(Properties.Settings.Default.outputDirectory + subdirectoryName);

                using StreamWriter sw = new StreamWriter(new FileStream(Properties.Settings.Default.outputDirectory + Properties.Settings.Default.outputSubdirectory + Properties.Settings.Default.outputFileRAW, FileMode.Create, FileAccess.Write));

                using StreamReader sr = new StreamReader(new FileStream(rawFileInfo.FullName, FileMode.Open, FileAccess.Read));
                char[] comma = { ',' };
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    string[] subStrings = line.Split(comma);
                    if (subStrings.Length == 3)
                    {
                        string dateStrUTC = subStrings[0].Trim();
                        string timeStrUTC = subStrings[1].Trim();
                        DateTime dt = DateTime.Parse(dateStrUTC + " " + timeStrUTC);

                        // Both ends are inclusive, so the start and end samples are copied. Lines
                        // without exactly three fields are dropped, and an unparsable date aborts
                        // the run.
                        if (dt.ToOADate() >= startDateTimeUTC.ToOADate() && dt.ToOADate() <= endDateTimeUTC.ToOADate())
                        {
                            sw.WriteLine(line.Trim());
                        }
                    }
                }
                // Closing flushes the copy to disk before the processor starts.
                sw.Close();

                // A new processor is built for each run. Both callbacks are hooked up before
                // StartDataCollection so that progress and completion reach this form.
                packetProcessor = new PacketProcessor(programSettings, thermistorCalibrations, true, true);
                packetProcessor.InvokingControl = this;
                packetProcessor.UpdateReprocessingProgress = new PacketProcessor.UpdateReprocessingDelegate(UpdateReprocessingProgress);
                packetProcessor.ReprocessingFinished = new PacketProcessor.VoidParameterDelegate(ReprocessingFinished);
                packetProcessor.StartDataCollection();

                // Recorded only after the run starts, so a failed attempt does not trigger the
                // duplicate-name warning.
                previousFlightName = flightNameLower;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.ToString(), "Processing Error");
                return;
            }
        }

        /// <summary>
        /// First resets every axis setting to automatic, which undoes any zoom. Then, if balloon
        /// data exists, it pins the time range to the balloon samples plus 5 minutes on each side
        /// and pressure to the balloon range ±1 mb. The temperature axis stays automatic.
        /// </summary>
        private void scaleToBalloonDataButton_Click(object sender, EventArgs e)
        {
            zedGraphControl1.GraphPane.XAxis.Scale.MinAuto = true;
            zedGraphControl1.GraphPane.XAxis.Scale.MaxAuto = true;
            zedGraphControl1.GraphPane.YAxis.Scale.MinAuto = true;
            zedGraphControl1.GraphPane.YAxis.Scale.MaxAuto = true;
            zedGraphControl1.GraphPane.XAxis.Scale.MajorStepAuto = true;
            zedGraphControl1.GraphPane.XAxis.Scale.MinorStepAuto = true;
            zedGraphControl1.GraphPane.YAxis.Scale.MajorStepAuto = true;
            zedGraphControl1.GraphPane.YAxis.Scale.MinorStepAuto = true;
            zedGraphControl1.GraphPane.XAxis.CrossAuto = true;
            zedGraphControl1.GraphPane.YAxis.CrossAuto = true;
            zedGraphControl1.GraphPane.XAxis.Scale.FormatAuto = true;
            zedGraphControl1.GraphPane.YAxis.Scale.FormatAuto = true;
            zedGraphControl1.GraphPane.XAxis.Scale.MagAuto = true;
            zedGraphControl1.GraphPane.YAxis.Scale.MagAuto = true;
            zedGraphControl1.GraphPane.Y2Axis.Scale.MinAuto = true;
            zedGraphControl1.GraphPane.Y2Axis.Scale.MaxAuto = true;
            zedGraphControl1.GraphPane.Y2Axis.Scale.MajorStepAuto = true;
            zedGraphControl1.GraphPane.Y2Axis.Scale.MinorStepAuto = true;
            zedGraphControl1.GraphPane.Y2Axis.CrossAuto = true;
            zedGraphControl1.GraphPane.Y2Axis.Scale.FormatAuto = true;
            zedGraphControl1.GraphPane.Y2Axis.Scale.MagAuto = true;

            if (balloonDataList.Count > 0)
            {
                double minDateTimeVal = balloonDataList.Min(y => y.dateTime.ToOADate());
                double maxDateTimeVal = balloonDataList.Max(y => y.dateTime.ToOADate());
                double minPressure = balloonDataList.Min(y => y.pressure);
                double maxPressure = balloonDataList.Max(y => y.pressure);
                zedGraphControl1.GraphPane.XAxis.Scale.Min = minDateTimeVal - (1.0 / (24.0 * 60.0 * 60.0 / 300.0));
                zedGraphControl1.GraphPane.XAxis.Scale.Max = maxDateTimeVal + (1.0 / (24.0 * 60.0 * 60.0 / 300.0));
                zedGraphControl1.GraphPane.YAxis.Scale.Min = minPressure - 1;
                zedGraphControl1.GraphPane.YAxis.Scale.Max = maxPressure + 1;
            }

            // AxisChange recalculates the scales from the settings above before the redraw.
            zedGraphControl1.GraphPane.AxisChange();
            zedGraphControl1.Refresh();
        }

        private void rawFilenameLabel_Click(object sender, EventArgs e)
        {
            // The shared dialog is given the RAW filter before opening; Cancel leaves the current
            // data unchanged.
            openFileDialog1.Filter = "RAW Files|*.raw";
            DialogResult result = openFileDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                LoadRAWFile(openFileDialog1.FileName);
            }
        }

        private void pressureLogFilenameLabel_Click(object sender, EventArgs e)
        {
            // This filter, like the drag-drop rule, requires "PressureLog" in the file name.
            openFileDialog1.Filter = "Pressure Logs|*PressureLog*.txt";
            DialogResult result = openFileDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                LoadPressureLogFile(openFileDialog1.FileName);
            }
        }
    }
}
