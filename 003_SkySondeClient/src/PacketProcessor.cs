/*
 * Turns radiosonde packet lines into flight data files and UI updates, whether the lines arrive
 * live over a TCP connection or are replayed from a RAW file. The constructor reads the settings,
 * wires the PTU, GPS and XDATA events of both parsers to this class's handlers, and opens the
 * output files. StartDataCollection then runs either the socket loop or the RAW replay on a
 * BackgroundWorker, and each line is passed to ProcessPacket, on the UI thread of InvokingControl
 * when one is set. Each PTU packet acts as the clock: its arrival triggers calculations and the
 * CSV and DAT rows for the data gathered since the previous PTU packet, then launch detection and
 * descent detection. The four packet data objects, the flight and ascent flags and the launch time
 * are shared by all handlers. StartCleanup stops the worker, and FinishCleanup then writes the
 * closing de1 and KML content and closes the files.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using System.Text;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;
using RadiosondeParsingLibrary;

namespace SkySonde_Client
{
    /// <summary>
    /// Holds all per-flight state, so one instance serves one data collection run from construction
    /// to FinishCleanup.
    /// </summary>
    public class PacketProcessor
    {

        /// <summary>
        /// The constructor replaces this default with programSettings.PumpEff before any ozone
        /// calculation uses it.
        /// </summary>
        private PumpEfficiency.PumpEfficiency pumpEfficiency = new PumpEfficiency.PressureCorrPairsPumpEfficiency();

        /// <summary>
        /// Parallel buffers holding the elapsed minutes and text of the most recent DAT rows,
        /// trimmed to DAT_FILE_BUFFER_SIZE entries in WriteDatData. SwitchToFlightMode replays
        /// their tail into the flight DAT file, so rows written just before launch detection also
        /// appear in the flight file.
        /// </summary>
        private List<double> datFileElapsedMinutesList = new List<double>();
        private List<string> datFileLineList = new List<string>();

        /// <summary>
        /// Position of the last point written to the KML track, kept at double.MinValue until a
        /// good fix is written. It is passed to SwitchToDescentKML when descent is detected.
        /// </summary>
        private double previouslyWrittemKMLLatitude = double.MinValue;
        private double previouslyWrittemKMLLongitude = double.MinValue;
        private double previouslyWrittemKMLAltitude = double.MinValue;

        /// <summary>
        /// ProcessPacket chooses between the two parsers by the configured radiosonde type; both
        /// raise their events into the same handlers.
        /// </summary>
        private IMet1Parser iMet1Parser;
        private IMet54Parser iMet54Parser;

        private LaunchDetector launchDetector = new LaunchDetector();
        /// <summary>
        /// Text stored in the de1 file that says why flight mode began; it is filled from the
        /// launch detector or by ForceFlightMode.
        /// </summary>
        private string reasonForFlightModeSwitch = "";

        /// <summary>
        /// Receives the four packet data objects and the latest pressure and altitude after each
        /// set of calculations; it stays null unless a caller assigns it.
        /// </summary>
        public UpdatedDataDelegate UpdatedData;

        /* Serial Wildcard XDATA Packet IDs  */
        const byte PACKET_XDATA_OZONE = 1;
        /// <summary>
        /// Packet IDs are read as two hex characters at offset 6 of an XDATA string in
        /// XDATAReceived; both ozone IDs go to ProcessOzoneXDATA.
        /// </summary>
        const byte PACKET_XDATA_OZONE_X1 = 3;
        const byte PACKET_XDATA_HYGRO = 16;
        /// <summary>
        /// Once in flight mode, pressure and altitude older than this many seconds are reported as
        /// NaN by GetLatestPressureAndAltitude.
        /// </summary>
        const int SECONDS_UNTIL_PRESSURE_ALTITUDE_EXPIRATION_AFTER_LAUNCH = 30;
        /// <summary>
        /// Used as a count of entries in ascentAltitudeLinkedList, one entry per PTU packet in
        /// flight, so the descent test compares values about this many packets apart.
        /// </summary>
        const int ASCENT_RATE_CALCULATION_INTERVAL = 30; // seconds
        /// <summary>
        /// Weight of each new altitude in the moving average used for descent detection: each new
        /// value contributes 10% and the previous average 90%.
        /// </summary>
        const double DESCENT_DETECTION_ALPHA = 0.1;

        const byte INDEX_HYGRO_PACKET_TYPE = 5;

        /// <summary>
        /// Hygrometer packet type, read from characters 10 and 11 of the XDATA string; types 0 and
        /// 4 are measurement packets parsed into hygroData.
        /// </summary>
        const byte HYGRO_PACKET_TYPE_DATA = 0; // cal packets don't have filtered/unfiltered frost/sunlight values
        const byte HYGRO2017_PACKET_TYPE_DATA = 4;

        /// <summary>
        /// Types 1, 2 and 3 are calibration packets, turned into a HygroCalPacket and checked
        /// against the selected thermistor calibration.
        /// </summary>
        const byte HYGRO_PACKET_TYPE_CAL = 1;
        const byte HYGRO_PACKET_TYPE_CAL_WITH_FIRMWARE_VERSION = 2;
        const byte HYGRO2017_PACKET_TYPE_CAL_WITH_FIRMWARE_VERSION = 3;

        /// <summary>
        /// When false, ozone XDATA packets are ignored and the ozone columns are left out of the
        /// DAT and CSV rows.
        /// </summary>
        private bool ozonesondeAttached; // set in constructor
        /// <summary>
        /// When false, hygrometer XDATA packets are ignored and the hygrometer columns are left out
        /// of the DAT and CSV rows.
        /// </summary>
        private bool hygrometerAttached; // set in constructor

        /// <summary>
        /// Receives ascent winds and positions in CalculationsBeforeOutput and supplies the
        /// predicted landing point for the CSV rows and the final KML placemark.
        /// </summary>
        private LandingPointPredictor landingPointPredictor;

        /// <summary>
        /// Chooses which packet supplies pressure and altitude: the radiosonde PTU, the GPS, or the
        /// hygrometer's pressure sensor.
        /// </summary>
        public enum PressureAltitudeDataSource { radiosonde=1, intersema, gps };
        // configuration from constructor
        PressureAltitudeDataSource pressureAltitudeDataSource = PressureAltitudeDataSource.radiosonde;

        /// <summary>
        /// Latest data from each instrument; each object is overwritten by new packets and read by
        /// the calculations and row writers.
        /// </summary>
        SkySonde_Client.Packets.PTUXData ptuxData;
        SkySonde_Client.Packets.GPSData gpsData;
        SkySonde_Client.Packets.OzoneData ozoneData;
        SkySonde_Client.Packets.HygroData hygroData;
        /// <summary>
        /// Starts true and is set to false only once, when PTUReceived detects a sustained drop in
        /// the averaged altitude.
        /// </summary>
        bool inAscent = true;

        /// <summary>
        /// Stays null until a hygrometer calibration packet arrives; the CSV writer reads it for
        /// the mirror calibration columns.
        /// </summary>
        SkySonde_Client.Packets.HygroCalPacket hygroCalPacket = null;

        /// <summary>
        /// Start at the station position from the settings and follow each good GPS fix; ptuxData
        /// calculations and the turnaround point use them.
        /// </summary>
        double lastKnownGoodLatitude;
        double lastKnownGoodLongitude;
        double lastKnownGoodGPSAltitude; // This is used for KML output
        /// <summary>
        /// Filled from the last good fix when descent is detected and written as the turnaround
        /// placemark in FinishCleanup.
        /// </summary>
        double turnLatitude = double.MinValue;
        double turnLongitude = double.MinValue;
        double turnAltitude = double.MinValue;
        /// <summary>
        /// Window of averaged altitudes for descent detection, trimmed to
        /// ASCENT_RATE_CALCULATION_INTERVAL entries.
        /// </summary>
        LinkedList<double> ascentAltitudeLinkedList = new LinkedList<double>();
        /// <summary>
        /// Total column ozone values recorded during ascent, kept up to
        /// ASCENT_RATE_CALCULATION_INTERVAL + 14 entries and averaged when descent is detected.
        /// </summary>
        LinkedList<double> ascentTotalColumnOzoneLinkedList = new LinkedList<double>();
        LinkedList<double>ascentTotalColumnOzoneWithExtrapolationLinkedList = new LinkedList<double>();
        /// <summary>
        /// Starts at zero, so the average climbs toward the real altitude over the first flight
        /// packets; a rising average cannot trigger the descent test.
        /// </summary>
        double averageAltitudeForDescentDetection;

        /// <summary>
        /// Set only in SwitchToFlightMode; it selects the flight DAT writer and enables stale data
        /// expiry.
        /// </summary>
        bool inFlightMode = false; // Launched flight, prelaunch flight, etc

        /* Output files */
        const int DAT_FILE_BUFFER_SIZE = 35;

        /// <summary>
        /// Created in SwitchToFlightMode and null before flight mode; rows go to preDatWriter until
        /// then.
        /// </summary>
        StreamWriter fltDatWriter;
        StreamWriter preDatWriter;
        /// <summary>
        /// Written by the socket worker thread and closed by both that thread and FinishCleanup;
        /// writes and the worker's close are guarded by rawWriterLockObject.
        /// </summary>
        StreamWriter rawWriter;
        XmlTextWriter kmlWriter;

        DateTime startUTCDateTime; // computer time, but gets updated if reprocessing to be equal to the orig RAW start of flight file
        DateTime launchUTCDateTime; // determined when launch is detected
        /// <summary>
        /// Recomputed on every packet as packet time minus launchUTCDateTime, and reset when flight
        /// mode begins.
        /// </summary>
        TimeSpan elapsedUTCTime;
        /// <summary>
        /// Added to every RAW timestamp during reprocessing when a different start time is
        /// configured.
        /// </summary>
        TimeSpan utcDateTimeOffsetForReprocessing;

        /// <summary>
        /// Time of the last point written to the KML track, used to space points 30 seconds apart
        /// above the 5000 metre level.
        /// </summary>
        DateTime kmlWrittenDateTimeUTC;

        /// <summary>
        /// Null until SwitchToFlightMode creates it around the station position;
        /// gpsData.Calculations receives it on every packet.
        /// </summary>
        WindCalculator windCalculator;

        /// <summary>
        /// All callbacks are cleared in the constructor and each use checks for null, so the owner
        /// assigns the ones it needs between construction and StartDataCollection.
        /// </summary>
        public SetStatusDelegate SetStatus { get; set; }
        public SetTimeDelegate SetTime { get; set; }
        public StringParameterDelegate SetTitle { get; set; }
        public StringParameterDelegate GPSNMEAOutput { get; set; }
        public VoidParameterDelegate FlightModeEntered { get; set; }
        public UpdateReprocessingDelegate UpdateReprocessingProgress { get; set; }
        public VoidParameterDelegate ReprocessingFinished { get; set; }
        public VoidParameterDelegate ThreadFinished { get; set; }
        /// <summary>
        /// When set, packets and progress updates are run through Control.Invoke, so they execute
        /// on that control's thread while the worker thread waits.
        /// </summary>
        public Control InvokingControl { get; set; }

        /// <summary>
        /// Timestamp of the packet being processed, exposed through the DateTime property and used
        /// when downloading winds at the current fix.
        /// </summary>
        DateTime currentDateTime;

        /// <summary>
        /// Order matters here: the pressure and altitude source must be parsed before the packet
        /// objects that take it are created, and the start and launch times must be set before the
        /// output files and the first de1 file are written. It throws when the source setting
        /// matches no known source or when typed-in station PTU values are NaN.
        /// </summary>
        public PacketProcessor(ProgramSettings programSettings, ThermistorCalibrations thermistorCalibrations, bool forceInitialLaunchDetect, bool useStationPressureForGeopotAlt)
        {
            this.programSettings = programSettings;
            this.thermistorCalibrations = thermistorCalibrations;
            this.forceInitialLaunchDetect = forceInitialLaunchDetect;
            this.useStationPressureForGeopotAlt = useStationPressureForGeopotAlt;

            // Both parsers raise into the same three handlers, so all later processing is
            // independent of the radiosonde type.
            iMet1Parser = new IMet1Parser();
            iMet1Parser.PTUReceived += new iMetParserBase.PTUReceivedDelegate(PTUReceived);
            iMet1Parser.GPSReceived += new iMetParserBase.GPSReceivedDelegate(GPSReceived);
            iMet1Parser.XDATAReceived += new iMetParserBase.XDATAReceivedDelegate(XDATAReceived);

            iMet54Parser = new IMet54Parser();
            iMet54Parser.PTUReceived += new iMetParserBase.PTUReceivedDelegate(PTUReceived);
            iMet54Parser.GPSReceived += new iMetParserBase.GPSReceivedDelegate(GPSReceived);
            iMet54Parser.XDATAReceived += new iMetParserBase.XDATAReceivedDelegate(XDATAReceived);

            // The configured pump efficiency replaces the field's default before any ozone
            // calculation.
            pumpEfficiency = programSettings.PumpEff;

            // Callbacks start out null, so nothing is raised into the UI until the owner assigns
            // them.
            UpdatedData = null;
            SetTime = null;
            SetTitle = null;
            SetStatus = null;
            GPSNMEAOutput = null;
            FlightModeEntered = null;
            UpdateReprocessingProgress = null;
            ReprocessingFinished = null;
            ThreadFinished = null;
            InvokingControl = null;

            ozonesondeAttached = Properties.Settings.Default.ozonesondeAttached;
            hygrometerAttached = Properties.Settings.Default.hygrometerAttached;

            // set up the calibration to read as configured in user's settings
            currentThermistorCalibration = thermistorCalibrations.GetCalibration(Properties.Settings.Default.hygroMirrorNumber);

            landingPointPredictor = new LandingPointPredictor(
                Properties.Settings.Default.balloonCeilingForPrediction,
                Properties.Settings.Default.stationLandingAltitude,
                Properties.Settings.Default.riseRatesForPrediction
                );

            // Until the first good GPS fix the station coordinates stand in as the last known
            // position.
            lastKnownGoodLatitude = Properties.Settings.Default.stationLatitude;
            lastKnownGoodLongitude = Properties.Settings.Default.stationLongitude;
            lastKnownGoodGPSAltitude = Properties.Settings.Default.stationAltitude;

            // Tests run in this order, so a setting containing both "iMet" and "GPS" selects the
            // radiosonde.
            if (Properties.Settings.Default.pressureAltitudeDataSource.Contains("iMet"))
            {
                pressureAltitudeDataSource = PressureAltitudeDataSource.radiosonde;
            } else if (Properties.Settings.Default.pressureAltitudeDataSource.Contains("GPS"))
            {
                pressureAltitudeDataSource = PressureAltitudeDataSource.gps;
            } else if (Properties.Settings.Default.pressureAltitudeDataSource.Contains("Intersema"))
            {
                pressureAltitudeDataSource = PressureAltitudeDataSource.intersema;
            } else
            {
                throw new Exception("Invalid pressure/altitude data source");
            }

            // Each data object takes the source so it can decide where its own pressure and
            // altitude come from.
            ptuxData = new Packets.PTUXData(pressureAltitudeDataSource);
            gpsData = new Packets.GPSData(pressureAltitudeDataSource);
            ozoneData = new Packets.OzoneData();
            hygroData = new Packets.HygroData(pressureAltitudeDataSource);

            // Live data starts the clocks at the current computer time; reprocessing takes the
            // start time from the RAW file. Example: a RAW file starting at 12:00 with a
            // configured start of 15:00 gives an offset of 3 hours, which RunReprocessing adds to
            // every RAW timestamp.
            if (Properties.Settings.Default.dataSource.Contains("SkySonde Server"))
            {
                isReprocessing = false;
                startUTCDateTime = DateTime.UtcNow;
                launchUTCDateTime = startUTCDateTime; // will be reset upon launch detection
                kmlWrittenDateTimeUTC = startUTCDateTime;
            } else
            {
                isReprocessing = true;
                startUTCDateTime = ExtraCalculations.GetStartUTCDateTimeFromRAW(Properties.Settings.Default.reprocessingRAWFileName);
                if (Properties.Settings.Default.startAtDifferentDateTime)
                {
                    utcDateTimeOffsetForReprocessing = Properties.Settings.Default.reprocessingStartDateTime - startUTCDateTime;
                    startUTCDateTime = Properties.Settings.Default.reprocessingStartDateTime;
                }
                launchUTCDateTime = startUTCDateTime; // always just at the start of the RAW file
                kmlWrittenDateTimeUTC = startUTCDateTime;
            }

            // With this option, station PTU is taken from the first valid PTU packet in
            // PTUReceived; until then GetPTUAltForCalculations throws for instruments without
            // calculated data.
            if (Properties.Settings.Default.useFirstRadiosondePacketForStationInfo)
            {
                stationPTUInitialized = false;
            } else
            {
                if (double.IsNaN(Properties.Settings.Default.stationPressure) || double.IsNaN(Properties.Settings.Default.stationTemperature) || double.IsNaN(Properties.Settings.Default.stationHumidity))
                {
                    throw new Exception("Invalid station PTU data somehow... was it not entered correctly into the config form, and the OK button's field checker fail?");
                }

                stationPTUInitialized = true;
            }

            // Output writers come back through out parameters and are owned by this instance until
            // FinishCleanup closes them.
            FileHelper.SetupRAWFiles(out rawWriter, programSettings);
            FileHelper.SetupOutputFiles(out kmlWriter, out preDatWriter, startUTCDateTime, launchUTCDateTime, programSettings);

            // When receiving live data and the CSV file already exists, the header is already present.
            bool csvHeaderIsAlreadyPresent;
            // For live data appending to an existing CSV file the header is not written again;
            // reprocessing always writes it.
            if (File.Exists(Properties.Settings.Default.outputDirectory + Properties.Settings.Default.outputSubdirectory + Properties.Settings.Default.outputFileCSV) && Properties.Settings.Default.dataSource.Contains("SkySonde Server")) {
                csvHeaderIsAlreadyPresent = true;
            } else {
                csvHeaderIsAlreadyPresent = false;
            }
            FileHelper.SetupCSVFile(currentThermistorCalibration, csvHeaderIsAlreadyPresent);
            // An initial de1 file is written before any packet arrives; SwitchToFlightMode and
            // FinishCleanup rewrite it later with the launch time and the flight results.
            FileHelper.WriteDe1File(startUTCDateTime, launchUTCDateTime, ozoneData, hygroData, hygroCalPacket, currentThermistorCalibration, ptuxData, reasonForFlightModeSwitch, pumpEfficiency);
            // Starts the wind download for landing prediction at the station position.
            DownloadGFSWindsToUseForPrediction(Properties.Settings.Default.stationLatitude, Properties.Settings.Default.stationLongitude, startUTCDateTime);
        }

        /// <summary>
        /// Returns NaN for both values when the selected source has not parsed and calculated data,
        /// when the GPS has no good fix, or, in flight mode, when the data is more than 30 seconds
        /// old. Example: in flight with the last PTU at 10:00:00 and a packet at 10:00:31, 31 &gt;
        /// 30 gives NaN; before flight the same stale value would still be returned.
        /// </summary>
        private void GetLatestPressureAndAltitude(DateTime currentDateTimeUTC, out double latestPressure, out double latestAltitude)
        {
            latestPressure = double.NaN;
            latestAltitude = double.NaN;

            // in flight, values older than the expiration time are not used
            if (pressureAltitudeDataSource == PressureAltitudeDataSource.radiosonde)
            {
                if (ptuxData != null && ptuxData.PacketDataInitialized && ptuxData.PacketCalcsInitialized)
                {
                    if (inFlightMode && (currentDateTimeUTC - ptuxData.DateTimeUTC).TotalSeconds > SECONDS_UNTIL_PRESSURE_ALTITUDE_EXPIRATION_AFTER_LAUNCH)
                    {
                        return;
                    }
                    latestPressure = ptuxData.Pressure;
                    latestAltitude = ptuxData.Altitude;
                }
            } else if (pressureAltitudeDataSource == PressureAltitudeDataSource.gps)
            {
                if (gpsData != null && gpsData.PacketDataInitialized && gpsData.PacketCalcsInitialized && gpsData.GoodGPSFix())
                {
                    if (inFlightMode && (currentDateTimeUTC - gpsData.DateTimeUTC).TotalSeconds > SECONDS_UNTIL_PRESSURE_ALTITUDE_EXPIRATION_AFTER_LAUNCH)
                    {
                        return;
                    }
                    latestPressure = gpsData.GPSPressure;
                    latestAltitude = gpsData.Altitude;
                }
            } else if (pressureAltitudeDataSource == PressureAltitudeDataSource.intersema)
            {
                if (hygroData != null && hygroData.PacketDataInitialized && hygroData.PacketCalcsInitialized)
                {
                    if (inFlightMode && (currentDateTimeUTC - hygroData.DateTimeUTC).TotalSeconds > SECONDS_UNTIL_PRESSURE_ALTITUDE_EXPIRATION_AFTER_LAUNCH)
                    {
                        return;
                    }
                    latestPressure = hygroData.Pressure;
                    latestAltitude = hygroData.Altitude;
                }
            }
        }

        /// <summary>
        /// For live data, Connect runs on the calling thread and throws before any worker starts if
        /// the server cannot be reached.
        /// </summary>
        public void StartDataCollection()
        {
            if (SetTitle != null)
            {
                SetTitle(GetWindowTitle(true));
            }

            if (Properties.Settings.Default.dataSource.Contains("SkySonde Server")) // live decoding
            {
                // The socket is connected before the worker starts, because the worker opens its
                // reader on the stream at once.
                tcpClient = new TcpClient();
                tcpClient.Connect(Properties.Settings.Default.serverAddress, Properties.Settings.Default.serverPort);

                backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
                backgroundWorker.WorkerSupportsCancellation = true;
                backgroundWorker.RunWorkerAsync();
            } else // reprocessing
            {
                // Reprocessing reads the RAW file on the worker thread instead of a socket.
                backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += new DoWorkEventHandler(RunReprocessing);
                backgroundWorker.WorkerSupportsCancellation = true;
                backgroundWorker.RunWorkerAsync();
                
            }
        }

        TcpClient tcpClient;
        BackgroundWorker backgroundWorker;
        /// <summary>
        /// Static, so every instance shares this one lock around RAW writes and the close.
        /// </summary>
        private static Object rawWriterLockObject = new Object();
        bool isReprocessing;

        private ProgramSettings programSettings;
        private bool forceInitialLaunchDetect;
        private bool useStationPressureForGeopotAlt;
        private ThermistorCalibrations thermistorCalibrations;
        private ThermistorCalibrations.Calibration currentThermistorCalibration;
        private bool stationPTUInitialized;

        /// <summary>
        /// The invariant culture keeps number and date formats in the RAW file independent of the
        /// user's locale. Lines are read only when bytes are available, then processed and appended
        /// to the RAW file with a timestamp. An exception in one iteration is reported and the loop
        /// goes on, so one bad packet does not stop collection. After cancellation the RAW writer,
        /// stream and socket are closed and ThreadFinished is raised.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread.CurrentThread.CurrentCulture = FileHelper.InvariantCultureInfo;
            Thread.CurrentThread.CurrentUICulture = FileHelper.InvariantCultureInfo;

            StreamReader streamReader = new StreamReader(tcpClient.GetStream());

            while (!backgroundWorker.CancellationPending)
            {
                try
                {
                    if (tcpClient != null && tcpClient.Connected)
                    {
                        if (tcpClient.Available > 0)
                        {
                            // Because Invoke blocks, the packet is fully processed on the UI
                            // thread before the next line is read.
                            string packetStr = streamReader.ReadLine();
                            DateTime dt = DateTime.UtcNow;

                            /* Block until the form control operation is complete.
                             * Prevents overflowing the invoke call and freezing the form.
                             */
                            if (!backgroundWorker.CancellationPending && InvokingControl != null)
                            {
                                if (!backgroundWorker.CancellationPending)
                                {
                                    InvokingControl.Invoke(new ProcessPacketDelegate(ProcessPacket), new object[] { dt, packetStr });
                                } else
                                {
                                    ProcessPacket(dt, packetStr);
                                }
                            }

                            // Lock is required because the user could stop communication
                            // and the rawWriter be closed while a packet is being written.
                            lock (rawWriterLockObject)
                            {
                                // Writes "yyyy/MM/dd, HH:mm:ss.fff, packet", the three comma
                                // separated fields RunReprocessing expects; a packet received at
                                // 7:05:03.042 has the time field "07:05:03.042".
                                rawWriter.WriteLine(dt.Year.ToString("d4") + "/" + dt.Month.ToString("d2") + "/" + dt.Day.ToString("d2") + ", " +
                                    dt.Hour.ToString("d2") + ":" + dt.Minute.ToString("d2") + ":" + dt.Second.ToString("d2") + "." + dt.Millisecond.ToString("d3") + ", " +
                                    packetStr);
                                // Flushing each line keeps the RAW file complete up to the last
                                // packet if the program stops.
                                rawWriter.Flush();
                            }
                        }
                        Thread.Sleep(50);
                    }

                }
                catch (Exception err)
                {
                    ErrorStatusHandler.ReportStatus("Error in thread not caught by packet processor: " + err.Message);
                }

            }

            // here if the backgroundworker sets CancellationPending
            lock (rawWriterLockObject) // so we don't close the writer while the other thread is writing
            {
                if (rawWriter != null)
                {
                    rawWriter.Close();
                }
            }

            if (tcpClient != null)
            {
                if (tcpClient.Connected) // tcpClient.Connected is not reflective of whether _remote_ closes the socket connection.
                {
                    // The reader is closed only while the client still reports a connection; the
                    // client itself is closed either way.
                    streamReader.Close();
                }
                tcpClient.Close();
            }

            if (ThreadFinished != null) {
                // Raised after the RAW file and socket are closed, so a waiting close can continue
                // to FinishCleanup.
                ThreadFinished();
            }
        }

        /// <summary>
        /// Replays a RAW file line by line through ProcessPacket with each line's own timestamp, so
        /// all time based logic follows the recorded timing. Progress is the count of processed
        /// packets over the total line count. Example: packet 50 of a 200 line file reports 25%.
        /// Lines that do not split into exactly three comma separated fields, including packets
        /// that contain a comma, are skipped but still count toward the pause counter.
        /// </summary>
        private void RunReprocessing(object sender, DoWorkEventArgs e)
        {
            Thread.CurrentThread.CurrentCulture = FileHelper.InvariantCultureInfo;
            Thread.CurrentThread.CurrentUICulture = FileHelper.InvariantCultureInfo;

            // RAW lines are date, time, packet separated by commas
            char[] delimiterChars = { ',' };

            // pause briefly every this many lines to keep the program responsive
            int PROCESSING_LINES_BETWEEN_SLEEPS = 50;

            try
            {
                //count the number of lines in the file
                int reprocessingNumFileLines = FileHelper.NumFileLines(Properties.Settings.Default.reprocessingRAWFileName);

                // open a filestream to read the file
                using StreamReader sr = new StreamReader(new FileStream(Properties.Settings.Default.reprocessingRAWFileName, FileMode.Open, FileAccess.Read));

                // Starts at the flight start time and then follows each RAW line's timestamp.
                DateTime lastDateTime = startUTCDateTime;
                int packetCounter = 0;
                int thisSleepCounter = 0;

                // REPROCESSING LOOP starts here
                while (!sr.EndOfStream && !backgroundWorker.CancellationPending)
                {
                    string[] strValues = sr.ReadLine().Split(delimiterChars);

                    if (strValues.Length == 3) // date, time, packetdata
                    {
                        string strDate = strValues[0].Trim();
                        string strTime = strValues[1].Trim();
                        string packetStr = strValues[2].Trim();
                        // Parsed under the invariant culture set above, matching the format
                        // written by the socket loop.
                        lastDateTime = DateTime.Parse(strDate + " " + strTime);

                        if (Properties.Settings.Default.startAtDifferentDateTime)
                        {
                            // Shifts the recorded time onto the configured start, keeping the
                            // spacing between packets.
                            lastDateTime += utcDateTimeOffsetForReprocessing;
                        }

                        packetCounter++;
                        float percent_processed = (float)packetCounter / (float)reprocessingNumFileLines * 100.0f;

                        if (!backgroundWorker.CancellationPending)
                        {
                            if (InvokingControl != null)
                            {
                                /* Control blocking until complete. */
                                if (UpdateReprocessingProgress != null)
                                {
                                    InvokingControl.Invoke(new UpdateReprocessingDelegate(UpdateReprocessingProgress), percent_processed);
                                }
                                // Each Invoke waits until the UI thread has finished, so progress
                                // and packet handling never run ahead of the display.
                                InvokingControl.Invoke(new ProcessPacketDelegate(ProcessPacket), new object[] { lastDateTime, packetStr });
                            } else
                            {
                                if (UpdateReprocessingProgress != null)
                                {
                                    UpdateReprocessingProgress(percent_processed);
                                }
                                // used when there is no control to invoke on.  direct operation.
                                ProcessPacket(lastDateTime, packetStr);
                            }
                        }

                    } // end if numberOfResults == 3

                    // A 5 ms pause after every 50 lines gives the UI thread time to run between
                    // the blocking invokes.
                    thisSleepCounter++;
                    if (thisSleepCounter >= PROCESSING_LINES_BETWEEN_SLEEPS)
                    {
                        thisSleepCounter = 0;
                        Thread.Sleep(5); // maintain responsiveness
                    }
                } //end while(!sr.EndOfStream)

                sr.Close();

                // Completion is reported only when the file was read to its end; on cancellation
                // only ThreadFinished is raised.
                if (!backgroundWorker.CancellationPending)
                {

                    if (InvokingControl != null)
                    {
                        if (UpdateReprocessingProgress != null)
                        {
                            InvokingControl.Invoke(UpdateReprocessingProgress, 100);
                        }

                        ErrorStatusHandler.ReportStatus("Successfully finished reprocessing data");
                        if (ReprocessingFinished != null)
                        {
                            InvokingControl.Invoke(ReprocessingFinished);
                        }
                    } else
                    {
                        if (UpdateReprocessingProgress != null)
                        {
                            UpdateReprocessingProgress(100);
                        }
                        ErrorStatusHandler.ReportStatus("Successfully finished reprocessing data");
                        if (ReprocessingFinished!= null)
                        {
                            ReprocessingFinished();
                        }

                    }
                }

                // Raised after both completion and cancellation, so the owner can go on with
                // cleanup.
                if (ThreadFinished != null) {
                    ThreadFinished();
                }
            }
            catch (Exception ex)
            {
                // An exception ends reprocessing without raising ReprocessingFinished. The RAW
                // file is closed, and ThreadFinished is still raised, so a close waiting for this
                // thread goes through.
                ErrorStatusHandler.ReportError(ex.ToString());
                if (ThreadFinished != null) {
                    ThreadFinished();
                }
            }

        }

        public DateTime DateTime { get { return currentDateTime; } }

        /// <summary>
        /// Sets the current time and elapsed time before parsing, since handlers raised by the
        /// parser use both. "iMet-1" and "iMet-4" share one parser; any other radiosonde type
        /// leaves the packet unparsed. Parsing errors are reported instead of thrown, so the
        /// calling loop keeps running.
        /// </summary>
        public void ProcessPacket(DateTime dateTime, string packetStr)
        {
            // In realtime mode, last data packet received governs what the elapsed time is;
            // in reprocessing mode the timestamps come from the RAW file

            currentDateTime = dateTime;
            // Before flight mode the launch time equals the start time, so this is the time since
            // collection began.
            this.elapsedUTCTime = dateTime - launchUTCDateTime;

            // Only live data updates the clock display; during reprocessing progress is shown
            // instead.
            if (Properties.Settings.Default.dataSource.Contains("SkySonde Server") && SetTime != null)
            {
                SetTime(dateTime, elapsedUTCTime);
            }

            try
            {
                switch (Properties.Settings.Default.radiosondeType)
                {
                    case "iMet-1": iMet1Parser.ParsePacket(dateTime, packetStr); break;
                    case "iMet-4": iMet1Parser.ParsePacket(dateTime, packetStr); break;
                    case "iMet-54": iMet54Parser.ParsePacket(dateTime, packetStr); break;
                }
            }
            catch (Exception ex)
            {
                ErrorStatusHandler.ReportError("Error while processing packet:\n\n" + ex.ToString());
            }

        }

        /// <summary>
        /// Routes XDATA strings by two hex fields: characters 6 and 7 give the packet ID and
        /// characters 8 and 9 the daisy chain index. Example: "10" at offset 6 is ID 16, a
        /// hygrometer packet, and "01" at offset 8 is chain index 1. Strings shorter than 10
        /// characters are ignored, and unknown IDs go to every enabled plugin.
        /// </summary>
        public void XDATAReceived(DateTime dateTime, string packetStr)
        {

            /* XDATA TYPES
            Ozone packets start 14630100XX (the XX is the chain number in daisy chain, 00 master or 01 for additional ozonesonde)
            Hygrometer packets start 1463 1000 XX
            */
            if (packetStr.Length >= 10)
            {
                byte packetID = byte.Parse(packetStr.Substring(6, 2), NumberStyles.HexNumber);
                byte daisyChainIndex = byte.Parse(packetStr.Substring(8, 2), NumberStyles.HexNumber);

                if (packetID == PACKET_XDATA_OZONE || packetID == PACKET_XDATA_OZONE_X1)
                {
                    ProcessOzoneXDATA(dateTime, packetStr, daisyChainIndex);
                }
                else if (packetID == PACKET_XDATA_HYGRO)
                {
                    ProcessHygrometerXDATA(dateTime, packetStr, daisyChainIndex);
                }
                else
                {

                    // pass it to the plugins
                    foreach (PluginReference.PluginBase plugin in PluginLoader.EnabledPluginList)
                    {
                        plugin.ParsePacket(packetStr, dateTime);
                    }

                    SetStatus?.Invoke(StatusIndicator.OTHER);
                }

            } // end if string length >= 10
        }

        /// <summary>
        /// Stores the GPS packet, updates the last known position and KML track on a good fix,
        /// optionally produces NMEA sentences, and sets the status light. An invalid packet is
        /// reported and stops here, before any other step.
        /// </summary>
        void GPSReceived(DateTime dateTime, RadiosondeParsingLibrary.GPSMeasurements gpsMeasurements)
        {
            if (!gpsData.ProcessMeasurements(dateTime, gpsMeasurements)) {
                ErrorStatusHandler.ReportStatus("Invalid GPS(X) packet received at " + dateTime.ToLongTimeString());
                return;
            }
            
            // Without a good fix the last known position, the KML track and the stored fix stay
            // unchanged.
            if (gpsData.GoodGPSFix()) {
                lastKnownGoodLatitude = gpsData.Latitude;
                lastKnownGoodLongitude = gpsData.Longitude;
                lastKnownGoodGPSAltitude = gpsData.Altitude;

                // write kml output
                /* Every fix is written below 5000 metres above the station, above that
                the points are written 30 seconds apart */
                int timeDiff = 30;
                // Example: with a station altitude of 1600 m, a fix at 6000 m is below 6600 m and
                // written every time, while one at 7000 m is written only if 30 seconds have
                // passed since the last KML point.
                if (gpsData.Altitude < Properties.Settings.Default.stationAltitude + 5000) {
                    timeDiff = 0;
                }
                if ((dateTime - kmlWrittenDateTimeUTC).TotalSeconds >= timeDiff) {
                    kmlWriter.WriteString(string.Format("{0:0.00000000},{1:0.00000000},{2}\n", gpsData.Longitude, gpsData.Latitude, gpsData.Altitude));
                    kmlWriter.Flush();

                    // Kept so SwitchToDescentKML can start the descent track from the last ascent
                    // point.
                    this.previouslyWrittemKMLLatitude = gpsData.Latitude;
                    this.previouslyWrittemKMLLongitude = gpsData.Longitude;
                    this.previouslyWrittemKMLAltitude = gpsData.Altitude;
                    kmlWrittenDateTimeUTC = dateTime;
                }
            }
            
            // Output conventional NMEA GPS sentences
            if (Properties.Settings.Default.enableGPSOutput) {
                // manipulation of position for formatting
                int deg_temp_lat = (int)(Math.Abs(gpsData.Latitude));
                // Converts decimal degrees to NMEA degrees and minutes. Example: latitude -40.5
                // gives 40 degrees and 30.0 minutes with indicator S, printed as "4030.0000,S";
                // longitude -105.25 gives "10515.0000,W".
                double min_temp_lat = (Math.Abs(gpsData.Latitude) - deg_temp_lat) * 60;
                string lat_NorS_Indicator = "N";
                if (gpsData.Latitude < 0) {
                    lat_NorS_Indicator = "S";
                }

                int deg_temp_lon = (int)(Math.Abs(gpsData.Longitude));
                double min_temp_lon = (Math.Abs(gpsData.Longitude) - deg_temp_lon) * 60;
                string lon_EorW_Indicator = "E";
                if (gpsData.Longitude < 0) {
                    lon_EorW_Indicator = "W";
                }

                // $GPGGA
                string tempgpaString = string.Format("$GPGGA,{0:d2}{1:d2}{2:d2},{3:d2}{4:00.0000},{5},{6:d3}{7:00.0000},{8},1,{9:d2},,{10:0.0},M,,M,,",
                    dateTime.Hour, dateTime.Minute, dateTime.Second,
                    deg_temp_lat, min_temp_lat, lat_NorS_Indicator,
                    deg_temp_lon, min_temp_lon, lon_EorW_Indicator,
                    gpsData.NumSats, gpsData.Altitude);

                // after ,,,, the following are:
                // Altitude of GPS antenna in metres/feet above mean sea-level (geoid) (-9999.9 to 17999.9 metres or feet)
                // Geoidal separation, the difference between WGS-84 earth ellipsoid and mean sea-level (geoid), '-' means mean sea-level below ellipsoid (-999.9 to 9999.9 metres or feet)
                // Age of differential GPS data (Null field when DGPS is not used)
                // Differential reference station ID, 0000-1023 (NULL field when DGPS is not used, but should be sent as 0000 on serial port output)

                string checksum = ExtraCalculations.GetNMEAChecksum(tempgpaString);
                // The checksum is computed over the sentence before "*" and the line ending are
                // appended.
                tempgpaString += "*" + checksum + "\r\n";

                // $GPRMC
                // multiply wind speed by 1.94384449 to convert from m/s to knots
                double wind_speed_knot = gpsData.WindSpeed * 1.94384449;
                double temp_heading = (gpsData.WindDirection + 180) % 360;

                // The date field is day, month and two digit year, as NMEA expects.
                string temprmcString = string.Format("$GPRMC,{0:d2}{1:d2}{2:d2},A,{3:d2}{4:00.0000},{5},{6:d3}{7:00.0000},{8},{9:000.0},{10:000.0},{11:d2}{12:d2}{13},,,A",
                    dateTime.Hour, dateTime.Minute, dateTime.Second,
                    deg_temp_lat, min_temp_lat, lat_NorS_Indicator,
                    deg_temp_lon, min_temp_lon, lon_EorW_Indicator,
                    wind_speed_knot, temp_heading,
                    dateTime.Day, dateTime.Month, dateTime.ToString("yy")
                );

                // after ,,,, values are blank and then the mode indicator at end of string


                string checksum2 = ExtraCalculations.GetNMEAChecksum(temprmcString);
                temprmcString += "*" + checksum2 + "\r\n";

                if (GPSNMEAOutput != null)
                {
                    GPSNMEAOutput(tempgpaString);
                    GPSNMEAOutput(temprmcString);
                }
                // $GPPTU; Pressure, Temperature, Humidity, Altitude;
                if (ptuxData.PacketCalcsInitialized) {
                    string tempgpuString = string.Format("$GPPTU,{0:0.00},{1:0.00},{2:0.00},{3:0.00}",
                        ptuxData.Pressure, ptuxData.Temperature, ptuxData.Humidity, ptuxData.Altitude);
                    string checksum3 = ExtraCalculations.GetNMEAChecksum(tempgpuString);
                    tempgpuString += "*" + checksum3 + "\r\n";

                    if (GPSNMEAOutput != null) {
                        GPSNMEAOutput(tempgpuString);
                    }
                }

            }

            // Set status indicator of reception of GPS packets
            if (!double.IsNaN(gpsMeasurements.EastVelocity) && gpsMeasurements.EastVelocity != 0) {
                // it's a GPSX packet
                SetStatus?.Invoke(StatusIndicator.GPSX);
            } else {
                // A packet with a non-zero, non-NaN east velocity is counted as GPSX, otherwise as
                // plain GPS.
                SetStatus?.Invoke(StatusIndicator.GPS);
            }
        }

        /// <summary>
        /// Each PTU packet closes the previous data set: calculations and the CSV and DAT rows run
        /// first, with the data still as it was before this packet. The new packet is then stored,
        /// station PTU is taken from it if still needed, and before flight mode launch detection
        /// runs. In flight and still in ascent, the averaged altitude feeds descent detection, and
        /// at the turn the total column ozone near the top is fixed.
        /// </summary>
        void PTUReceived(DateTime dateTime, RadiosondeParsingLibrary.PTUMeasurements ptuMeasurements) {
            if (ptuxData.PacketDataInitialized) {
                // output the previous set of data before it is overwritten by the new packet
                CalculationsBeforeOutput(dateTime);
                WriteCSVData(ptuxData.DateTimeUTC);

                if (inFlightMode) {
                    WriteDatData(fltDatWriter);
                } else {
                    WriteDatData(preDatWriter);
                }

                // mark data as already output
                ptuxData.PacketDataAlreadyOutput = true;
                gpsData.PacketDataAlreadyOutput = true;
                ozoneData.PacketDataAlreadyOutput = true;
                hygroData.PacketDataAlreadyOutput = true;
            }

            // An invalid PTU packet stops here, so launch and descent detection only see valid
            // packets.
            if (!ptuxData.ProcessMeasurements(dateTime, ptuMeasurements)) {
                ErrorStatusHandler.ReportStatus("Invalid PTU(X) packet received at " + dateTime.ToLongTimeString());
                return;
            }

            // Should we use the very first ptu packet received for station info?
            if (!stationPTUInitialized &&
                Properties.Settings.Default.useFirstRadiosondePacketForStationInfo &&
                !double.IsNaN(ptuxData.Pressure) && !double.IsNaN(ptuxData.Temperature) && !double.IsNaN(ptuxData.Humidity)) {
                // The first valid PTU values become the station values for later calculations and
                // are saved in the settings object.
                Properties.Settings.Default.stationPressure = ptuxData.Pressure;
                Properties.Settings.Default.stationTemperature = ptuxData.Temperature;
                Properties.Settings.Default.stationHumidity = ptuxData.Humidity;
                stationPTUInitialized = true;
            }

            if (!inFlightMode) {
                // Get the latest pressure value and altitude and see if this pressure passes the launch detection criteria

                double currentPressure, currentAltitude;
                GetLatestPressureAndAltitude(dateTime, out currentPressure, out currentAltitude);

                // disable launch detection test for ground measurements
                if (pressureAltitudeDataSource == PressureAltitudeDataSource.gps && Properties.Settings.Default.stationAltitude - currentAltitude > 15) {
                    currentAltitude = 0;
                }

                // NaN pressure or altitude fails these comparisons, so missing or stale data never
                // triggers a launch.
                if (currentAltitude > 0 && currentPressure > 0) {
                    // With forceInitialLaunchDetect, the first valid positive reading switches to
                    // flight mode without asking the detector.
                    if (forceInitialLaunchDetect || launchDetector.TestForLaunchDetection(currentPressure, currentAltitude, dateTime)) {

                        reasonForFlightModeSwitch = launchDetector.ReasonForFlightModeSwitch; // for de1 outputting when we switch modes

                        // dateTime is the UTC date stamped on the launch detected packet
                        ErrorStatusHandler.ReportStatus(launchDetector.StatusText);
                        // The detector's roll back count lets SwitchToFlightMode copy the rows
                        // leading up to detection into the flight file.
                        SwitchToFlightMode(dateTime, (int)launchDetector.PointsToRollBack);
                    }
                }
            }

            double latestPressure, latestAltitude;
            GetLatestPressureAndAltitude(dateTime, out latestPressure, out latestAltitude);

            if (inAscent && inFlightMode && !double.IsNaN(latestAltitude) && !double.IsNaN(latestPressure)) {
                // Example: an average of 1000 m and a new altitude of 1100 m gives 1000 * 0.9 +
                // 1100 * 0.1 = 1010 m.
                averageAltitudeForDescentDetection = averageAltitudeForDescentDetection * (1.0 - DESCENT_DETECTION_ALPHA) + latestAltitude * DESCENT_DETECTION_ALPHA;
                ascentAltitudeLinkedList.AddLast(averageAltitudeForDescentDetection);

                if (ozoneData.PacketCalcsInitialized) {
                    ascentTotalColumnOzoneLinkedList.AddLast(ozoneData.TotalColumnOzone);
                    ascentTotalColumnOzoneWithExtrapolationLinkedList.AddLast(ozoneData.TotalColumnOzoneWithExtrapolation);
                }

                // After trimming the window holds 30 averages; the ozone lists are trimmed to 44
                // values in the same step.
                if (ascentAltitudeLinkedList.Count > ASCENT_RATE_CALCULATION_INTERVAL)
                {
                    ascentAltitudeLinkedList.RemoveFirst();

                    if (ascentTotalColumnOzoneLinkedList.Count > ASCENT_RATE_CALCULATION_INTERVAL + 14)
                    {
                        ascentTotalColumnOzoneLinkedList.RemoveFirst();
                        ascentTotalColumnOzoneWithExtrapolationLinkedList.RemoveFirst();
                    }

                    // Descent is declared when the newest average is at least 100 m below the
                    // oldest in the window. Example: 20000 m first and 19890 m last gives -110 m.
                    if ((ascentAltitudeLinkedList.Last.Value - ascentAltitudeLinkedList.First.Value) <= -100)
                    {
                        inAscent = false;
                        ascentAltitudeLinkedList.Clear();

                        if (SetTitle != null) {
                            SetTitle(GetWindowTitle(true));
                        }

                        // The turnaround point is the last good fix at detection, which may lag
                        // the true top by the length of the averaging window.
                        turnLatitude = lastKnownGoodLatitude;
                        turnLongitude = lastKnownGoodLongitude;
                        turnAltitude = lastKnownGoodGPSAltitude;

                        FileHelper.SwitchToDescentKML(kmlWriter, previouslyWrittemKMLLatitude, previouslyWrittemKMLLongitude, previouslyWrittemKMLAltitude);

                        // determine column at "turnaround":
                        var ascentTotalColumnOzoneValues = ascentTotalColumnOzoneLinkedList.ToList();
                        var ascentTotalColumnOzoneWithExtrapolationValues = ascentTotalColumnOzoneWithExtrapolationLinkedList.ToList();

                        // Zero values are removed before averaging so packets without a computed
                        // column do not pull the result down.
                        ascentTotalColumnOzoneValues.RemoveAll(value => value == 0);
                        ascentTotalColumnOzoneWithExtrapolationValues.RemoveAll(value => value == 0);

                        double ascentTotalColumnOzone = 0;

                        if (ascentTotalColumnOzoneValues.Count > 1) {
                            // The oldest quarter of the buffered ascent values is averaged, at
                            // least one value. Example: 44 values average the first 11; 3 values
                            // give 3 / 4 = 0, raised to 1.
                            int numberOfValuesToConsider = ascentTotalColumnOzoneValues.Count / 4; // consider the first quarter of the values
                            if (numberOfValuesToConsider < 1) {
                                numberOfValuesToConsider = 1;
                            }
                            for (int i = 0; i < numberOfValuesToConsider; i++) {
                                ascentTotalColumnOzone += ascentTotalColumnOzoneValues[i];
                            }
                            ascentTotalColumnOzone = ascentTotalColumnOzone / numberOfValuesToConsider;
                        }

                        double ascentTotalColumnOzoneWithExtrapolation = 0;
                        if (ascentTotalColumnOzoneWithExtrapolationValues.Count > 1) {
                            int numberOfValuesToConsider = ascentTotalColumnOzoneWithExtrapolationValues.Count / 4; // consider the first quarter of the values
                            if (numberOfValuesToConsider < 1) {
                                numberOfValuesToConsider = 1;
                            }
                            for (int i = 0; i < numberOfValuesToConsider; i++) {
                                ascentTotalColumnOzoneWithExtrapolation += ascentTotalColumnOzoneWithExtrapolationValues[i];
                            }
                            ascentTotalColumnOzoneWithExtrapolation = ascentTotalColumnOzoneWithExtrapolation / numberOfValuesToConsider;
                        }

                        // The turn values are set only when both averages are non-zero, so a
                        // buffer with one or no non-zero value leaves the ozone data unchanged.
                        if (ascentTotalColumnOzone != 0 && ascentTotalColumnOzoneWithExtrapolation != 0 && ozoneData.PacketCalcsInitialized)
                        {
                            ozoneData.SetTotalColumnOzoneAtTurn(ascentTotalColumnOzone, ascentTotalColumnOzoneWithExtrapolation);
                        }
                    }
                }
            }

            // Set status indicator of reception of PTU(X) packet
            if (!double.IsNaN(ptuMeasurements.InternalTemperature) && ptuMeasurements.InternalTemperature != 0) {
                // it's a PTUX packet
                SetStatus?.Invoke(StatusIndicator.PTUX);
            } else {
                SetStatus?.Invoke(StatusIndicator.PTU);
            }

            return;
        }

        // Uses the latest measured values once the instrument's data has been calculated,
        // otherwise the station values
        private void GetPTUAltForCalculations(SkySonde_Client.Packets.PTUXData ptuxData, SkySonde_Client.Packets.InstrumentData instrumentData,
            DateTime dateTimeUTC, out double pressure, out double temperature, out double humidity, out double altitude) {

            if (instrumentData.PacketCalcsInitialized) {
                GetLatestPressureAndAltitude(dateTimeUTC, out pressure, out altitude);
                temperature = ptuxData.Temperature;
                humidity = ptuxData.Humidity;
            } else {
                if (!stationPTUInitialized) {
                    throw new Exception("No good station PTU available for calculations, possibley bad first radiosonde PTU/X packet received.  Try restarting this program.  ");
                }
                pressure = Properties.Settings.Default.stationPressure;
                temperature = Properties.Settings.Default.stationTemperature;
                humidity = Properties.Settings.Default.stationHumidity;
                altitude = Properties.Settings.Default.stationAltitude;
            }
        }

        /// <summary>
        /// Runs the calculations for each instrument that has parsed data, in the order PTU, GPS,
        /// ozone, hygrometer, then hands the results to UpdatedData. Any exception is reported and
        /// skips the remaining steps for this packet, including the UI update.
        /// </summary>
        private void CalculationsBeforeOutput(DateTime dateTimeUTC)
        {
            try
            {
                // only calculate if the packet data is available
                if (ptuxData.PacketDataInitialized)
                {
                    double pressure, temperature, humidity, altitude;
                    GetPTUAltForCalculations(ptuxData, ptuxData, dateTimeUTC, out pressure, out temperature, out humidity, out altitude);

                    // The last known good position is passed so PTU calculations work between GPS
                    // fixes.
                    ptuxData.Calculations(pressure,
                        altitude,
                        lastKnownGoodLatitude,
                        lastKnownGoodLongitude,
                        inFlightMode,
                        inAscent,
                        stationPTUInitialized
                       );
                }

                if (gpsData.PacketDataInitialized)
                {
                    double pressure, temperature, humidity, altitude;

                    GetPTUAltForCalculations(ptuxData, gpsData, dateTimeUTC, out pressure, out temperature, out humidity, out altitude);
                    // windCalculator is null until flight mode begins, so wind results depend on
                    // it being created in SwitchToFlightMode.
                    gpsData.Calculations(pressure,
                        altitude,
                        temperature,
                        humidity,
                        windCalculator);

                    // Ascent winds are fed to the predictor only until descent is detected; the
                    // landing prediction itself is updated on every GPS packet.
                    if (inAscent) {
                        landingPointPredictor.UpdateAscentWindDataFromSSC(
                            gpsData.Altitude,
                            gpsData.WindSpeed,
                            gpsData.WindDirection);
                    }

                    landingPointPredictor.UpdateLandingPrediction(
                        gpsData.Latitude,
                        gpsData.Longitude,
                        gpsData.Altitude,
                        inAscent);

                }

                if (ozoneData.PacketDataInitialized)
                {
                    double pressure, temperature, humidity, altitude;
                    GetPTUAltForCalculations(ptuxData, ozoneData, dateTimeUTC, out pressure, out temperature, out humidity, out altitude);
                    // Ozone calculations use the configured pump efficiency and the latest
                    // pressure.
                    ozoneData.Calculations(
                        pressure,
                        pumpEfficiency, 
                        inFlightMode,
                        inAscent
                        );
                }

                if (hygroData.PacketDataInitialized)
                {
                    double pressure, temperature, humidity, altitude;
                    GetPTUAltForCalculations(ptuxData, hygroData, dateTimeUTC, out pressure, out temperature, out humidity, out altitude);
                    // The selected thermistor calibration may have been replaced by a calibration
                    // packet during the flight.
                    hygroData.Calculations(
                        pressure,
                        altitude,
                        temperature,
                        humidity,
                        currentThermistorCalibration, // for (config based) hygro calibration coefficients,
                        inFlightMode,
                        inAscent);
                }

                // Update graphs on the main form
                double latestPressure, latestAltitude;
                // The pressure and altitude shown in the UI come from the same source and
                // staleness rule as the calculations.
                GetLatestPressureAndAltitude(dateTimeUTC, out latestPressure, out latestAltitude);
                if (UpdatedData != null)
                {
                    UpdatedData(ptuxData.ShallowCopy(), gpsData.ShallowCopy(), ozoneData.ShallowCopy(), hygroData.ShallowCopy(),
                        latestPressure, latestAltitude);
                }
            }
            catch (Exception calcErrorHandler)
            {
                ErrorStatusHandler.ReportError("Calculation Error: " + calcErrorHandler.Message);
            }

        }

        void ProcessGPSX(DateTime dateTime, string packetStr, byte packetID) {
        }



        /// <summary>
        /// Checks run in order: with multiple ozonesondes, packets from other chain positions are
        /// dropped first; then packets are dropped when no ozonesonde is configured; otherwise the
        /// packet is parsed into ozoneData and the O3 status light is set.
        /// </summary>
        void ProcessOzoneXDATA(DateTime dateTime, string packetStr, byte daisyChainIndex) {

            // With multiple ozonesondes, only packets from the selected chain number are used
            if (Properties.Settings.Default.multipleOzonesondesAttached &&
                (Properties.Settings.Default.ozonesondeChainNumber != daisyChainIndex)) {
                ErrorStatusHandler.ReportStatus("Multiple ozonesondes enabled, other dc index ozone packet ignored");
                return;
            }

            if (!ozonesondeAttached) {
                ErrorStatusHandler.ReportStatus("Warning: Ozonesonde packet received and ignored.  Reprocess with ozonesonde enabled.  ");
                return;
            }

            // parse the packet
            if (!ozoneData.ParsePacket(packetStr, dateTime)) {
                ErrorStatusHandler.ReportStatus("Invalid ozone packet received at " + dateTime.ToLongTimeString());
                return;
            }

            // Set status indicator of reception of a packet
            if (SetStatus != null) {
                SetStatus(StatusIndicator.O3);
            }
        }

        /// <summary>
        /// Measurement packets are parsed into hygroData; calibration packets are compared with the
        /// selected mirror calibration. A calibration packet for a different mirror number switches
        /// the calibration to that mirror and saves the setting. A matching one has its
        /// coefficients checked and errors reported, without changing any calibration. Types other
        /// than 0 to 4 are ignored without a report.
        /// </summary>
        void ProcessHygrometerXDATA(DateTime dateTime, string packetStr, int daisyChainIndex) {

            if (Properties.Settings.Default.multipleHygrometersAttached && Properties.Settings.Default.hygrometerChainNumber != daisyChainIndex) {
                ErrorStatusHandler.ReportStatus("Multiple hygrometers enabled, other dc index hygro packet ignored");
                return;
            }

            if (!hygrometerAttached) {
                ErrorStatusHandler.ReportStatus("Warning: Hygrometer packet received and ignored.  Reprocess with hygrometer enabled.  ");
                return;
            }

            // Characters 10 and 11 hold the hygrometer packet type in hex.
            byte hygroPacketType = byte.Parse(packetStr.Substring(10, 2), NumberStyles.HexNumber);

            if (hygroPacketType == HYGRO_PACKET_TYPE_DATA || hygroPacketType == HYGRO2017_PACKET_TYPE_DATA) {

                // send the data to be decoded
                if (!hygroData.ParsePacket(packetStr, dateTime)) {
                    ErrorStatusHandler.ReportStatus("Invalid hygro packet received at " + dateTime.ToLongTimeString());
                    return;
                }

                // Set status indicator of reception of a packet
                if (SetStatus != null) {
                    SetStatus(StatusIndicator.H2O);
                }

            } else if (hygroPacketType == HYGRO_PACKET_TYPE_CAL
                || hygroPacketType == HYGRO_PACKET_TYPE_CAL_WITH_FIRMWARE_VERSION
                || hygroPacketType == HYGRO2017_PACKET_TYPE_CAL_WITH_FIRMWARE_VERSION) {

                // With this setting, calibration packets are dropped before they replace
                // hygroCalPacket or the selected calibration.
                if (Properties.Settings.Default.hygroIgnoreCalibrationPackets) {
                    return;
                }

                hygroCalPacket = new Packets.HygroCalPacket(packetStr, hygroPacketType, dateTime);
                // The mirror number is padded to four digits to compare with the stored setting,
                // so mirror 42 becomes "0042".
                string mirrorNumberInPacket = hygroCalPacket.MirrorNumber.ToString("d4");

                if (mirrorNumberInPacket != Properties.Settings.Default.hygroMirrorNumber ||
                    mirrorNumberInPacket != currentThermistorCalibration.ThermistorNumber) {
                    ErrorStatusHandler.ReportStatus("Warning: hygrometer's on-board calibration (" +
                        hygroCalPacket.MirrorNumber +
                        ") does not match selected mirror calibration number (" +
                        Properties.Settings.Default.hygroMirrorNumber + ")");

                    // This adds a mid-flight override for whatever setting is selected in the hygrometer config
                    // dialog, to make it easier to set it to the correct mirror number if the radiosonde launches 
                    // with settings for a different one...
                    currentThermistorCalibration = thermistorCalibrations.GetCalibration(mirrorNumberInPacket);
                    Properties.Settings.Default.hygroMirrorNumber = mirrorNumberInPacket;
                    Properties.Settings.Default.Save();
                } else {

                    // Check validity of calibration coefficients
                    if (hygroCalPacket.IsFitHighQuality()) {
                        List<double> hygroCalCoeffs = hygroCalPacket.FitHighQuality6PointCoeffList;
                        if (hygroCalCoeffs.Count != 6) {
                            ErrorStatusHandler.ReportError("Invalid hygro cal coeffs list received (not correct length)");
                            return;
                        }

                        if (currentThermistorCalibration.FitHighQuality == null || 
                            currentThermistorCalibration.FitHighQuality.Coefficients.Count != 6) {
                            ErrorStatusHandler.ReportError("Selected hygro cal fit doesn't match coefficient length of received cal");
                            return;
                        }

                        List<double> availableHygroCalCoeffs = currentThermistorCalibration.FitHighQuality.Coefficients;

                        for (int i = 0; i < 6; i++) {
                            // Each received coefficient must be within 1% of the stored one.
                            // Example: received 1.012 against stored 1.000 is 1.2% and reported;
                            // the loop stops at the first mismatch.
                            double percentCoeffDiff = Math.Abs((hygroCalCoeffs[i] - availableHygroCalCoeffs[i]) /
                                availableHygroCalCoeffs[i]) * 100;
                                
                            if (percentCoeffDiff > 1) {
                                ErrorStatusHandler.ReportError(
                                    "Received unrecognized high quality fit hygro cals for " +
                                    mirrorNumberInPacket);
                                break;
                            }
                        }
                    } else {
                        List<int> hygroCals = hygroCalPacket.Fit3PointCalList;
                        if (hygroCals.Count != 3) {
                            ErrorStatusHandler.ReportError(
                                "Invalid hygro cals list received (not correct length)");
                            return;
                        }

                        // check if it matches selected hygro calibration
                        if (currentThermistorCalibration.Fit3PointHolger.TemperatureA == 0 &&
                            (int)currentThermistorCalibration.Fit3PointHolger.ResistanceA != hygroCals[0]) {
                            ErrorStatusHandler.ReportError(
                                "Received unrecognized calibration values for " + mirrorNumberInPacket + " (0 deg res)");
                        }
                        if (currentThermistorCalibration.Fit3PointHolger.TemperatureB == -45.0 &&
                            (int)currentThermistorCalibration.Fit3PointHolger.ResistanceB != hygroCals[1]) {
                            ErrorStatusHandler.ReportError(
                                "Received unrecognized calibration values for " + mirrorNumberInPacket + " (-45 deg res)");
                        }
                        if (currentThermistorCalibration.Fit3PointHolger.TemperatureC == -79.0 &&
                            (int)currentThermistorCalibration.Fit3PointHolger.ResistanceC != hygroCals[2]) {
                            ErrorStatusHandler.ReportError(
                                "Received unrecognized calibration values for " + mirrorNumberInPacket + " (-79 deg res)");
                        }
                    }
                }


                if (SetStatus != null) {
                    SetStatus(StatusIndicator.H2O);
                }
            }

            return;
        }

        /// <summary>
        /// Builds one DAT row from the data gathered since the last PTU packet, prefixed with
        /// elapsed minutes, and writes it to the given writer. Each instrument segment holds NaN
        /// when its data is not calculated or already output. Ozone and hygrometer segments are
        /// present only when those instruments are configured, so the column count depends on the
        /// configuration.
        /// </summary>
        void WriteDatData(StreamWriter writer) {
            double elapsedGmTime = elapsedUTCTime.TotalMinutes;

            // get vars that are used in multiple parts of the file out of the object
            double pressure = double.NaN;
            double altitude = double.NaN;
            // Pressure and altitude for the first two columns come from the configured source, not
            // always from the PTU data.
            if (pressureAltitudeDataSource == PressureAltitudeDataSource.radiosonde) {
                pressure = ptuxData.Pressure;
                altitude = ptuxData.Altitude;
            } else if (pressureAltitudeDataSource == PressureAltitudeDataSource.gps) {
                pressure = gpsData.GPSPressure;
                altitude = gpsData.Altitude;
            } else if (pressureAltitudeDataSource == PressureAltitudeDataSource.intersema) {
                pressure = hygroData.Pressure;
                altitude = hygroData.Altitude;
            }

            // Ascent profile
            string ascentProfileSegment = "";
            if (ptuxData.PacketCalcsInitialized && !ptuxData.PacketDataAlreadyOutput) {
                // "Pressure (hPa),   Altitude (km),   Temp (degC),    RawTemp (degC),    Theta (K),    Humidity (%),    Frostpt (degC),    Radiosonde Temp (degC)"
                ascentProfileSegment = string.Format("{0,10:0.00},{1,10:0.0000},{2,10:0.00},{3,10:0.00},{4,10:0.000},{5,10:0.00},{6,10:0.00},{7,10:0.00}",
                        pressure,
                        altitude / 1000.0,
                        ptuxData.Temperature,
                        ptuxData.RawTemperature,
                        ptuxData.Theta,
                        ptuxData.Humidity,
                        ptuxData.Frostpoint,
                        ptuxData.InternalTemperature);
            } else {
                ascentProfileSegment = string.Format("{0,10:0.00},{1,10:0.0000},{2,10:0.00},{3,10:0.00},{4,10:0.000},{5,10:0.00},{6,10:0.00},{7,10:0.00}",
                        double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN);
            }

            // Ozonesonde profile
            string ozoneProfileSegment = "";
            if (ozonesondeAttached) {
                if (ozoneData.PacketCalcsInitialized && !ozoneData.PacketDataAlreadyOutput) {
                    // ozone profile
                    ozoneProfileSegment = string.Format(",{0,10:0.000},{1,10:0.0000},{2,10:0.0000},{3,10:0.00},{4,10:0.0},{5,10:0.}",
                        ozoneData.CellCurrent,
                        ozoneData.OzonePartialPressure,
                        ozoneData.OzoneMixingRatio,
                        ozoneData.PumpTemperature,
                        ozoneData.BatteryVoltage,
                        (ozoneData.PumpCurrent)
                       );
                } else {
                    ozoneProfileSegment = string.Format(",{0,10:0.000},{1,10:0.0000},{2,10:0.0000},{3,10:0.00},{4,10:0.0},{5,10:0.}",
                        double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN);
                }
            }

            // Hygrometer
            string hygrometerProfileSegment = "";
            if (hygrometerAttached) {
                if (hygroData.PacketCalcsInitialized && !hygroData.PacketDataAlreadyOutput) {
                    // hygrometer profile
                    hygrometerProfileSegment = string.Format(",{0,10:0.000},{1,10:0.00},{2,10:0.0},{3,10:0.0000},{4,10:0.000},{5,10:0.000},{6,10:0.00}",
                        hygroData.FrostpointTemperature,
                        hygroData.WaterVaporMixingRatio,
                        hygroData.BatteryVoltage,
                        hygroData.FilteredFrostCoverage / 65535.0 * 5.0,
                        hygroData.MirrorHeat / 65535.0 * 100.0,
                        hygroData.OpticsBlockTemperature,
                        hygroData.Pressure);
                } else {
                    hygrometerProfileSegment = string.Format(",{0,10:0.000},{1,10:0.00},{2,10:0.0},{3,10:0.0000},{4,10:0.000},{5,10:0.000},{6,10:0.00}",
                        double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN);
                }
            }

            // sensor rate column
            string sensorRateSegment = string.Format(",{0,4:d}",
                1);

            // GPS
            string gpsProfileSegment = "";
            if ((gpsData.PacketCalcsInitialized && !gpsData.PacketDataAlreadyOutput)) {
                gpsProfileSegment = string.Format(",{0,10:0.00000},{1,10:0.00000},{2,10:0.0000},{3,10:0.00},{4,10:0.00}",
                    gpsData.Latitude,
                    gpsData.Longitude,
                    gpsData.Altitude / 1000.0,
                    gpsData.WindSpeed,
                    gpsData.WindDirection
                    );
            } else {
                gpsProfileSegment = string.Format(",{0,10:0.00000},{1,10:0.00000},{2,10:0.0000},{3,10:0.00},{4,10:0.00}",
                        double.NaN,
                        double.NaN,
                        double.NaN,
                        double.NaN,
                        double.NaN);
            }


            string finalOutputStringDat = ascentProfileSegment + ozoneProfileSegment + hygrometerProfileSegment + sensorRateSegment + gpsProfileSegment;

            datFileElapsedMinutesList.Add(elapsedGmTime);
            datFileLineList.Add(finalOutputStringDat);
            
            // Once more than 35 rows are buffered the oldest is dropped, so the buffers hold the
            // last 35 rows for the roll back.
            if (datFileElapsedMinutesList.Count > DAT_FILE_BUFFER_SIZE) {
                datFileElapsedMinutesList.RemoveAt(0) ;
            }
            if (datFileLineList.Count > DAT_FILE_BUFFER_SIZE) {
                datFileLineList.RemoveAt(0) ;
            }

                // Example: 2.5 elapsed minutes are printed as "   2.50000," before the row.
                writer.WriteLine(string.Format("{0,10:0.00000},", elapsedGmTime) + finalOutputStringDat);
                writer.Flush();
        }

        /// <summary>
        /// Builds one CSV row in the order time, hygrometer, PTU, ozone, GPS with landing
        /// prediction, mirror calibration, plugins, and writes it through FileHelper.CSVWriter.
        /// Instrument segments use NaN when their data is not calculated or already output, and the
        /// hygrometer, ozone and mirror calibration segments are present only when those
        /// instruments are configured.
        /// </summary>
        private void WriteCSVData(DateTime dateTime) {
            // Seconds since midnight for spreadsheet use. Example: 01:02:03.500 gives 3600 + 120 +
            // 3 + 0.5 = 3723.5.
            double spreadsheetTime = dateTime.Hour * 60 * 60 +
                                         dateTime.Minute * 60 +
                                         dateTime.Second +
                                         dateTime.Millisecond / 1000.0;

            double elapsedGmTime = elapsedUTCTime.TotalMinutes;

            // time and altitude columns
            string csvOutputString = string.Format("{0:d4}-{1:d2}-{2:d2}, {3:d2}:{4:d2}:{5:d2}, {6:d}, {7:0.000}, {8:0.00000}, {9:0.0000}, ",
                dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond, // UTC Time
                spreadsheetTime, // For Excel Integration
                elapsedGmTime, // elapsed gm time
                ptuxData.Altitude / 1000.0
                );

            // Intersema Hygrometer packet
            string hygrometerSegment = "";

            if (hygrometerAttached) {
                if (hygroData.PacketCalcsInitialized && !hygroData.PacketDataAlreadyOutput) {
                    hygrometerSegment = string.Format("{0:0.}, {1:0.}, {2:0.}, {3:0.}, {4:0.}, {5:0.000}, {6:0.}, {7:0.00}, {8:0.000}, {9:0.}, {10:0.00}, {11:0.00}, {12:0.0000}, {13:0.0}, {14:0.000}, {15:0.00}, ",
                        hygroData.FrostCoverage,
                        hygroData.FilteredFrostCoverage,
                        hygroData.AmbientSunlight,
                        hygroData.LowSunlight,
                        hygroData.MirrorHeat,
                        hygroData.FrostpointTemperature,
                        hygroData.AVRAverageFrostpoint,
                        hygroData.WaterVaporMixingRatio,
                        hygroData.OpticsBlockTemperature,
                        hygroData.OpticsBlockHeat,
                        hygroData.Pressure,
                        hygroData.PressureSensorTemperature,
                        hygroData.Altitude / 1000.0,
                        hygroData.BatteryVoltage,
                        hygroData.TotalColumnWaterLiquid,
                        hygroData.RelativeHumidity);
                } else {
                    hygrometerSegment = string.Format("{0:0.}, {1:0.}, {2:0.}, {3:0.}, {4:0.}, {5:0.000}, {6:0.}, {7:0.00}, {8:0.000}, {9:0.}, {10:0.00}, {11:0.00}, {12:0.0000}, {13:0.0}, {14:0.000}, {15:0.00}, ",
                        double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN);
                }
            }

            // Ascent
            string ascentProfileSegment = "";
            if (ptuxData.PacketCalcsInitialized && !ptuxData.PacketDataAlreadyOutput) {
                ascentProfileSegment = string.Format("{0:0.00}, {1:0.00}, {2:0.00}, {3:0.00}, {4:0.00}, {5:0.00}, {6:0.0}, {7:0.000}, {8:0.00}, {9:0.00}, {10:0.00}, {11:0.00}, {12:0.000}, ",
                    ptuxData.Pressure,
                    ptuxData.Temperature,
                    ptuxData.RawTemperature,
                    ptuxData.Humidity,
                    ptuxData.Frostpoint,
                    ptuxData.InternalTemperature,
                    ptuxData.BatteryVoltage,
                    ptuxData.Theta,
                    ptuxData.PressureSensorTemperature,
                    ptuxData.HumiditySensorTemperature,
                    ptuxData.AscentRate,
                    ptuxData.WaterVaporMixingRatio,
                    ptuxData.TotalColumnWaterLiquid
                    );
            } else {
                ascentProfileSegment = string.Format("{0:0.00}, {1:0.00}, {2:0.00}, {3:0.00}, {4:0.00}, {5:0.00}, {6:0.0}, {7:0.000}, {8:0.00}, {9:0.00}, {10:0.00}, {11:0.00}, {12:0.000}, ",
                    double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN);
            }

            // Ozonesonde
            string ozonesondeProfileSegment = "";
            if (ozonesondeAttached) {
                if (ozoneData.PacketCalcsInitialized && !ozoneData.PacketDataAlreadyOutput) {
                    ozonesondeProfileSegment = string.Format("{0:0.0000}, {1:0.0000}, {2:0.00}, {3:0.00}, {4:0.000}, {5:0.00}, {6:0.}, {7:0.0}, ",
                        ozoneData.OzonePartialPressure,
                        ozoneData.OzoneMixingRatio,
                        ozoneData.TotalColumnOzone,
                        ozoneData.TotalColumnOzoneWithExtrapolation,
                        ozoneData.CellCurrent,
                        ozoneData.PumpTemperature,
                        ozoneData.PumpCurrent,
                        ozoneData.BatteryVoltage);
                } else {
                    ozonesondeProfileSegment = string.Format("{0:0.0000}, {1:0.0000}, {2:0.00}, {3:0.00}, {4:0.000}, {5:0.00}, {6:0.}, {7:0.0}, ",
                        double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN);
                }
            }

            // GPS
            string gpsProfileSegment = "";
            if (gpsData.PacketCalcsInitialized && !gpsData.PacketDataAlreadyOutput) {
                double balloonCeilingForPrediction, stationLandingAltitude, predictedLatitude, predictedLongitude, predictedTimeToLandingSeconds;
                float riseRateForPrediction;
                // The prediction is read through the thread safe getter, since predictions can be
                // updated away from this thread.
                this.LandingPointPredictor.GetPredictionVariablesThreadSafe(out balloonCeilingForPrediction, out stationLandingAltitude, out predictedLatitude, out predictedLongitude, out predictedTimeToLandingSeconds, out riseRateForPrediction);
                // Time to landing is printed in minutes, so 900 seconds become 15.000.
                gpsProfileSegment = string.Format("{0:0.00000}, {1:0.00000}, {2:0.0000}, {3:d}, {4:0.00}, {5:0.00}, {6:0.00}, {7:0.00}, {8:0.00}, {9:0.00}, {10:0.00}, {11:d2}:{12:d2}:{13:d2}, {14:0.0}, {15:0.0}, {16:0.00}, {17:0.00000}, {18:0.00000}, {19:0.000}",
                    gpsData.Latitude,
                    gpsData.Longitude,
                    gpsData.Altitude / 1000.0,
                    gpsData.NumSats,
                    gpsData.GPSPressure,
                    gpsData.WindSpeed,
                    gpsData.WindDirection,
                    gpsData.AscentRate,
                    gpsData.EastVelocity,
                    gpsData.NorthVelocity,
                    gpsData.UpVelocity,
                    gpsData.Hour,
                    gpsData.Minute,
                    gpsData.Second,
                    gpsData.HeadingFromLaunch,
                    gpsData.ElevationAngleFromLaunch,
                    gpsData.DistanceFromLaunch,
                    predictedLatitude,
                    predictedLongitude,
                    predictedTimeToLandingSeconds / 60.0
                );

            } else {
                gpsProfileSegment = string.Format("{0:0.00000}, {1:0.00000}, {2:0.0000}, {3:d}, {4:0.00}, {5:0.00}, {6:0.00}, {7:0.00}, {8:0.00}, {9:0.00}, {10:0.00}, {11:d2}:{12:d2}:{13:d2}, {14:0.0}, {15:0.0}, {16:0.00}, {17:0.00000}, {18:0.00000}, {19:0.000}",
                    double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN);
            }

            // hygrometer mirror calibration
            string mirrorCalSegment = "";
            if (hygrometerAttached) {
                // Mirror calibration columns are filled only from a three point calibration
                // packet; a high quality fit packet leaves them NaN.
                if (hygroCalPacket != null && !hygroCalPacket.IsFitHighQuality())
                {
                    var hygroCals = this.hygroCalPacket.Fit3PointCalList;

                    mirrorCalSegment = string.Format(", {0:d4}, {1:d}, {2:d}, {3:d}",
                        hygroCalPacket.MirrorNumber, hygroCals[0], hygroCals[1], hygroCals[2]);
                } else {
                    mirrorCalSegment = string.Format(", {0:0.}, {1:0.}, {2:0.}, {3:0.}", 
                        double.NaN, double.NaN, double.NaN, double.NaN);
                }
            }

            string pluginsSegment = "";
            // Plugins receive the current PTU values and the row time and each appends its own CSV
            // segment in list order.
            if (PluginLoader.EnabledPluginList.Count > 0)
            {
                PluginReference.RadiosondeFields plugin_fields = new PluginReference.RadiosondeFields();
                if (ptuxData != null)
                {
                    plugin_fields.Pressure = ptuxData.Pressure;
                    plugin_fields.Temperature = ptuxData.Temperature;
                    plugin_fields.Humidity = ptuxData.Humidity;
                    plugin_fields.DateTimeReceived = ptuxData.DateTimeUTC;
                }
                StringBuilder sb = new StringBuilder();
                foreach (PluginReference.PluginBase plugin in PluginLoader.EnabledPluginList)
                {
                    sb.Append(plugin.OutputCSVRowSegment(dateTime, plugin_fields));
                }
                pluginsSegment = sb.ToString();
            }

            FileHelper.CSVWriter.WriteLine(csvOutputString + hygrometerSegment + ascentProfileSegment + ozonesondeProfileSegment + gpsProfileSegment + mirrorCalSegment + pluginsSegment);
            FileHelper.CSVWriter.Flush();
        }


        /// <summary>
        /// Entering flight mode happens once; later calls return at once. The launch time is set to
        /// the detection time, the wind calculator is created around the station, the de1 file is
        /// rewritten, and the flight DAT file is opened, with a header first when the file is new
        /// or data is being reprocessed. The last linesToRollBack buffered rows are then replayed
        /// with times relative to the first replayed row, and the launch time is moved back by that
        /// span so later rows continue on the same timeline.
        /// </summary>
        void SwitchToFlightMode(DateTime dateTime, int linesToRollBack) {

            if (inFlightMode) {
                return;
            }

            launchUTCDateTime = dateTime; // the time the launch was detected
            elapsedUTCTime = TimeSpan.Zero; // reset elapsed time to zero

            // wind calculations relative to the station position
            windCalculator = new WindCalculator(Properties.Settings.Default.stationLatitude, Properties.Settings.Default.stationLongitude);

            if (FlightModeEntered != null)
            {
                FlightModeEntered();
            }

            // de1file output
            try
            {
                // A de1 write failure is reported and does not stop the switch to flight mode.
                FileHelper.WriteDe1File(startUTCDateTime, launchUTCDateTime, ozoneData, hygroData, hygroCalPacket, currentThermistorCalibration, ptuxData, reasonForFlightModeSwitch, pumpEfficiency);
            }
            catch (Exception writeDe1Error)
            {
                ErrorStatusHandler.ReportError("Error outputting de1 file:\n\n" + writeDe1Error.ToString());
            }

            // begin set writer; live data appends to an existing flight file
            bool append;
            if (Properties.Settings.Default.dataSource.Contains("SkySonde Server"))
            {
                append = true;
            } else
            {
                append = false;
            }
            string flightOutputFileName = Properties.Settings.Default.outputDirectory + Properties.Settings.Default.outputSubdirectory + Properties.Settings.Default.outputFileFltDat;
            // Live data appends to an existing flight file; reprocessing always writes a new
            // header.
            if (!File.Exists(flightOutputFileName) || append == false)
            {
                FileHelper.WriteDatHeader(flightOutputFileName, startUTCDateTime, launchUTCDateTime);
            }
            fltDatWriter = new StreamWriter(new FileStream(flightOutputFileName, FileMode.Append, FileAccess.Write));
            // end of set writer
            if (linesToRollBack > 0 && datFileLineList.Count > 0)
            {

                // Example: 35 buffered rows and a roll back of 10 start at index 25; a roll back
                // larger than the buffer starts at 0.
                int rollBackStartIndex = this.datFileLineList.Count - linesToRollBack;
                if (rollBackStartIndex < 0) { // don't go past beginning of array
                    rollBackStartIndex = 0;
                }
                double previousMinTime = datFileElapsedMinutesList[rollBackStartIndex];
                for (int i = rollBackStartIndex; i < datFileLineList.Count; i++)
                {
                    // Times are relative to the first replayed row. Example: rows at 4.0 and 4.9
                    // minutes are written as 0.00000 and 0.90000.
                    double thisMinTime = datFileElapsedMinutesList[i] - previousMinTime;

                    fltDatWriter.WriteLine(string.Format("{0,10:0.00000},", thisMinTime) + datFileLineList[i]);
                    fltDatWriter.Flush();
                }

                // Continuing the example, elapsed time becomes 0.9 minutes and the launch time
                // moves 54 seconds earlier, so the next row follows on from 0.9.
                elapsedUTCTime = TimeSpan.FromMinutes(datFileElapsedMinutesList[datFileElapsedMinutesList.Count - 1] -
                                                                                previousMinTime);
                launchUTCDateTime = launchUTCDateTime.Subtract(elapsedUTCTime);
            }

            // Set only after the roll back, so the flag is not set until the flight file holds its
            // first rows.
            inFlightMode = true;
            if (SetTitle != null)
            {
                SetTitle(GetWindowTitle(true));
            }
        }

        /// <summary>
        /// The format string is built by concatenation, with a {0} slot for the flight name only
        /// when showFlightNumber is true. Example: in flight and descent it reads "SkySonde Client
        /// &lt;version&gt; - name Flight Mode (Descent)".
        /// </summary>
        private string GetWindowTitle(bool showFlightNumber)
        {
            return string.Format("SkySonde Client " + Assembly.GetExecutingAssembly().GetName().Version.ToString() +
                (showFlightNumber ? " - {0} " : "") +
                (inFlightMode ? "Flight Mode" : "") + 
                " (" + (inAscent ? "Ascent" : "Descent") + ")",
                Properties.Settings.Default.balloonProFlightName);
        }

        /// <summary>
        /// Only requests cancellation; the worker closes the RAW writer and the socket and then
        /// raises ThreadFinished, after which FinishCleanup can run.
        /// </summary>
        public void StartCleanup()
        {
            backgroundWorker.CancelAsync();
        }

        /// <summary>
        /// Call after the worker has finished. It rewrites the de1 file only when both PTU and GPS
        /// data have been calculated, closes the data writers, ends the KML document with the
        /// turnaround and predicted landing placemarks, and copies the reprocessed RAW file into
        /// the output directory when no RAW file exists there. It throws if that copy is needed and
        /// the source RAW file is gone.
        /// </summary>
        public void FinishCleanup()
        {
            if (ptuxData.PacketCalcsInitialized && gpsData.PacketCalcsInitialized)
            {
                try
                {
                    FileHelper.WriteDe1File(startUTCDateTime, launchUTCDateTime, ozoneData, hygroData, hygroCalPacket, currentThermistorCalibration, ptuxData, reasonForFlightModeSwitch, pumpEfficiency);
                }
                catch (Exception writeDe1Error)
                {
                    ErrorStatusHandler.ReportError("Error outputting de1 file:\n\n" + writeDe1Error.ToString());
                }
            }

            if (FileHelper.CSVWriter != null) {
                FileHelper.CSVWriter.Close();
            }
            if (preDatWriter != null) {
                preDatWriter.Close();
            }
            
            if (fltDatWriter != null) {
                fltDatWriter.Close();
            }
            if (rawWriter != null) {
                rawWriter.Close();
            }

            if (kmlWriter != null) {
                // A final track point is written from the last good fix before the track elements
                // are closed.
                if (gpsData.PacketDataInitialized && gpsData.GoodGPSFix()) {
                    this.kmlWriter.WriteString(string.Format("{0:0.00000000},{1:0.00000000},{2}\n", gpsData.Longitude, gpsData.Latitude, gpsData.Altitude));
                }

                // Three elements are closed before the placemarks are added and two more after
                // them, so the placemarks sit outside the track.
                kmlWriter.WriteEndElement();
                kmlWriter.WriteEndElement();
                kmlWriter.WriteEndElement();
                kmlWriter.WriteStartElement("Placemark");
                kmlWriter.WriteStartElement("name");
                kmlWriter.WriteString("Turnaround Point");
                kmlWriter.WriteEndElement();
                kmlWriter.WriteStartElement("description");
                kmlWriter.WriteString("The point where the balloon started its descent");
                kmlWriter.WriteEndElement();
                kmlWriter.WriteStartElement("Point");
                kmlWriter.WriteStartElement("altitudeMode");
                kmlWriter.WriteString("absolute");
                kmlWriter.WriteEndElement();
                kmlWriter.WriteStartElement("coordinates");
                kmlWriter.WriteString(string.Format("{0:0.000000}, {1:0.000000}, {2:0.0000}", turnLongitude, turnLatitude, turnAltitude));
                kmlWriter.WriteEndElement();
                kmlWriter.WriteEndElement();
                kmlWriter.WriteEndElement();

                double balloonCeilingForPrediction, stationLandingAltitude, predictedLat, predictedLon, predictedTimeToLandingSeconds;
                float riseRateForPrediction;
                this.LandingPointPredictor.GetPredictionVariablesThreadSafe(out balloonCeilingForPrediction, out stationLandingAltitude, out predictedLat, out predictedLon, out predictedTimeToLandingSeconds, out riseRateForPrediction);

                kmlWriter.WriteStartElement("Placemark");
                kmlWriter.WriteStartElement("name");
                kmlWriter.WriteString("Landing Point");
                kmlWriter.WriteEndElement();
                kmlWriter.WriteStartElement("description");
                kmlWriter.WriteString("The landing location of the balloon");
                kmlWriter.WriteEndElement();
                kmlWriter.WriteStartElement("Point");
                kmlWriter.WriteStartElement("altitudeMode");
                kmlWriter.WriteString("absolute");
                kmlWriter.WriteEndElement();
                kmlWriter.WriteStartElement("coordinates");
                // The landing placemark uses the predicted position with the configured landing
                // altitude instead of a measured one.
                kmlWriter.WriteString(string.Format("{0:0.000000}, {1:0.000000}, {2:0.0000}", predictedLon, predictedLat, Properties.Settings.Default.stationLandingAltitude));
                kmlWriter.WriteEndElement();
                kmlWriter.WriteEndElement();
                kmlWriter.WriteEndElement();

                kmlWriter.WriteEndElement();
                kmlWriter.WriteEndElement();

                kmlWriter.Close();
            }

            // Copy in the original RAW file for archiving purposes
            string rawFilePath = Properties.Settings.Default.outputDirectory + Properties.Settings.Default.outputSubdirectory + Properties.Settings.Default.outputFileRAW;
            if (!File.Exists(rawFilePath)) {
                if (!File.Exists(Properties.Settings.Default.reprocessingRAWFileName)) {
                    // the original RAW file being reprocessed is expected to exist
                    throw new Exception("Missing original RAW reprocessing file to copy to output directory");
                } else {
                    File.Copy(Properties.Settings.Default.reprocessingRAWFileName, rawFilePath);
                }
            }
        }

        /// <summary>
        /// Uses the computer's current time, not a packet time, and replays no buffered rows.
        /// </summary>
        public void ForceFlightMode() {
            try {
                DateTime dateTimeUTC = DateTime.UtcNow;
                reasonForFlightModeSwitch = "forced from menu at " + dateTimeUTC.ToLongTimeString();
                SwitchToFlightMode(dateTimeUTC, 0);
            }
            catch (Exception errorForcingFlightMode) {
                ErrorStatusHandler.ReportError("Error forcing flight mode: " + errorForcingFlightMode.Message);
            }
        }

        /// <summary>
        /// Starts a wind download at the current good fix and the latest packet time; without a
        /// good fix nothing happens.
        /// </summary>
        public void DownloadGFSWindsToUseForPrediction()
        {
            if (gpsData != null && gpsData.GoodGPSFix())
            {
                landingPointPredictor?.StartDownloadingGFSWindsToUseForPrediction(gpsData.Latitude, gpsData.Longitude, currentDateTime);
            }
        }

        public void DownloadGFSWindsToUseForPrediction(double latitude, double longitude, DateTime dateTimeUTC)
        {
            landingPointPredictor?.StartDownloadingGFSWindsToUseForPrediction(latitude, longitude, dateTimeUTC);
        }

        public bool IsReprocessing { get { return isReprocessing; } }

        /// <summary>
        /// Lets ProcessPacket be passed to Control.Invoke from the worker thread.
        /// </summary>
        private delegate void ProcessPacketDelegate(DateTime dateTime, string packetStr);

        public delegate void SetStatusDelegate(StatusIndicator indicator);
        /// <summary>
        /// PTU and GPS are split into plain and extended kinds by the checks at the end of
        /// PTUReceived and GPSReceived; OTHER marks XDATA passed to plugins.
        /// </summary>
        public enum StatusIndicator { PTU = 0, PTUX, GPS, GPSX, O3, H2O, OTHER};
        public delegate void SetTimeDelegate(DateTime dateTime, TimeSpan elapsedTime);
        public delegate void StringParameterDelegate(string value);
        public delegate void UpdateReprocessingDelegate(float percent);
        public delegate void UpdatedDataDelegate(SkySonde_Client.Packets.PTUXData ptuxData,
            SkySonde_Client.Packets.GPSData gpsxData,
            SkySonde_Client.Packets.OzoneData ozoneData,
            SkySonde_Client.Packets.HygroData hygroData,
            double pressure,
            double altitude);
        public delegate void VoidParameterDelegate();

        /// <summary>
        /// These expose the live objects this processor keeps updating, not snapshots.
        /// </summary>
        public Packets.PTUXData PTUXData { get { return ptuxData; } }
        public Packets.GPSData GPSData { get { return gpsData; } }
        public Packets.OzoneData OzoneData { get { return ozoneData; } }
        public Packets.HygroData HygroData { get { return hygroData; } }
        public Packets.HygroCalPacket HygroCalPacket { get { return hygroCalPacket; } }
        public bool InFlightMode { get { return inFlightMode; } }
        public TimeSpan ElapsedUTCTime { get { return elapsedUTCTime; } }
        public LandingPointPredictor LandingPointPredictor { get { return landingPointPredictor; } }
        public bool InAscent { get { return inAscent; } }
        public PressureAltitudeDataSource DataSource { get { return pressureAltitudeDataSource; } }
    }
}
