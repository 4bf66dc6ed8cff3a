using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading;
using System.ComponentModel;
using System.Net.Sockets;
using System.Xml;
using PluginReference;
using SkySonde_Client.PumpEfficiency;
using SkySonde_Client.FlightRecord;
using SkySonde_Client.Packets;

namespace SkySonde_Client
{
    /// <summary>
    /// Turns packet strings into instrument data, detects launch and descent, and writes RAW, .dat,
    /// CSV, KML, DE1 and NMEA output. When InvokingControl is set, worker threads hand each packet
    /// to its thread, so processing and output run there one packet at a time.
    /// </summary>
    public class PacketProcessor
    {

        public enum StatusIndicator { PTU, PTUX, GPS, GPSX, O3, H2O, OTHER }; //which LED (if any) to light up
        public enum PressureAltitudeDataSource { radiosonde = 1, intersema = 2, gps = 3 }; //1 iMet radiosonde pressure/altitude or 2 Intersema pressure altitude or 3 gps (only GPS altitude available)
        
        /*
         * delegates (multi-purpose function pointers)
         */
        public delegate void SetTimeDelegate(DateTime dateTime, TimeSpan elapsedTime);
        public delegate void StringParameterDelegate(String value);
        private delegate void ProcessPacketDelegate(DateTime dateTime, String packetStr);

        public delegate void UpdatedDataDelegate(
            PTUXData ptuxData,
            GPSData gpsxData,
            OzoneData ozoneData,
            HygroData hygroData,
            double pressure,
            double altitude
        );

        /// <summary>
        /// Raised on the thread that runs ProcessPacket, which is InvokingControl's thread when
        /// that is set.
        /// </summary>
        public UpdatedDataDelegate UpdatedData = null;
        public SetTimeDelegate SetTime { get; set; }
        public StringParameterDelegate SetTitle { get; set; }
        public delegate void VoidParameterDelegate();
        public SetStatusDelegate SetStatus { get; set; }
        public delegate void SetStatusDelegate(StatusIndicator indicator);
        public StringParameterDelegate GPSNMEAOutput { get; set; }
        public VoidParameterDelegate FlightModeEntered { get; set; }
        public delegate void UpdateReprocessingDelegate(float percent);
        public UpdateReprocessingDelegate UpdateReprocessingProgress { get; set; }
        public VoidParameterDelegate ReprocessingFinished { get; set; }
        public VoidParameterDelegate ThreadFinished { get; set; }
        /// <summary>
        /// When null, live packets are only recorded to RAW, while reprocessing calls ProcessPacket
        /// on the worker thread.
        /// </summary>
        public System.Windows.Forms.Control InvokingControl { get; set; }
        
        /*
         * public accessor functions
         */
        public PTUXData PTUXData               { get { return this.ptuxData; } }
        public GPSData GPSData                 { get { return this.gpsData; } }
        public OzoneData OzoneData             { get { return this.ozoneData; } }
        public HygroData HygroData             { get { return this.hygroData; } }
        public HygroCalPacket HygroCalPacket   { get { return this.hygroCalPacket; } }
        public bool InFlightMode               { get { return this.inFlightMode; } }
        public TimeSpan ElapsedUTCTime         { get { return this.elapsedUTCTime; } }
        public LandingPointPredictor LandingPointPredictor { get { return this.landingPointPredictor; } }
        public bool InAscent                   { get { return this.inAscent; } }
        /// <summary>Pressure and/or altitude data source (which instrument will we believe the most?)</summary>
        public PressureAltitudeDataSource DataSource { get { return this.pressureAltitudeDataSource; } }
        public bool IsReprocessing { get { return this.isReprocessing; } }
        


        /*
         * private member variables
         */ 
        PumpEfficiency.PumpEfficiency pumpEfficiency = new PressureCorrPairsPumpEfficiency();

        //packet type identifiers
        private const byte PACKET_PTU = 1;
        private const byte PACKET_GPS = 2;
        private const byte PACKET_XDATA = 3;
        private const byte PACKET_PTUX = 4;
        private const byte PACKET_GPSX = 5;

        //XDATA instrument identifiers
        private const byte PACKET_XDATA_OZONE = 1;
        private const byte PACKET_XDATA_OZONE_X1 = 3;
        private const byte PACKET_XDATA_HYGRO = 16;

        //hygrometer packet types
        private const byte INDEX_HYGRO_PACKET_TYPE = 5;
        private const byte HYGRO_PACKET_TYPE_DATA = 0;
        private const byte HYGRO2017_PACKET_TYPE_DATA = 4;
        private const byte HYGRO_PACKET_TYPE_CAL = 1;
        private const byte HYGRO_PACKET_TYPE_CAL_WITH_FIRMWARE_VERSION = 2;
        private const byte HYGRO2017_PACKET_TYPE_CAL_WITH_FIRMWARE_VERSION = 3;
      
        private Boolean ozonesondeAttached;
        private Boolean hygrometerAttached;

        //data structures to hold data in
        private PTUXData       ptuxData;
        private GPSData        gpsData;
        private OzoneData      ozoneData;
        private HygroData      hygroData;
        private HygroCalPacket hygroCalPacket; //last hygrometer cal packet received
       
        //variables to store the last known good lat/long/gps altitude to use for windspeed calcs during ascent
        private Double lastKnownGoodLatitude;
        private Double lastKnownGoodLongitude; 
        private Double lastKnownGoodGPSAltitude;

        private Boolean inFlightMode;

        //which instrument's pressure/altitude is used
        private PressureAltitudeDataSource pressureAltitudeDataSource = PressureAltitudeDataSource.radiosonde;
        
        private LaunchDetector launchDetector = new LaunchDetector();

        /// <summary>
        /// Also bounds a launch rollback: a request for more lines copies every buffered line.
        /// </summary>
        private const int DAT_FILE_BUFFER_SIZE = 35; //how many lines of .dat file to store for flight rollback operations when switching into flight mode

        //currently open data files for writing
        private StreamWriter fltDatWriter;
        private StreamWriter preDatWriter;
        private StreamWriter rawWriter;
        
        /// <summary>
        /// Static, so all instances share one lock.
        /// </summary>
        private static object rawWriterLockObject = new object();

        //variables to store previously written elapsed minutes and lines of .dat file (circular buffer)
        private List<double> datFileElapsedMinutesList = new List<Double>();           
        private List<string> datFileLineList = new List<string>();
        
        //variables to store flight record KML writer and most recently written KML data points
        private XmlTextWriter kmlWriter;
        /// <summary>
        /// Double.MinValue until the first KML point is written; passed to SwitchToDescentKML at
        /// the turn.
        /// </summary>
        private double previouslyWrittemKMLLatitude = Double.MinValue;
        private double previouslyWrittemKMLLongitude = Double.MinValue;
        private double previouslyWrittemKMLAltitude = Double.MinValue;

        //variables for setting MainForm's timestamps
        private DateTime startUTCDateTime;
        public DateTime DateTime { get { return this.currentDateTime; } }
        private DateTime launchUTCDateTime;
        private TimeSpan elapsedUTCTime;
        /// <summary>
        /// Zero unless a different reprocessing start is configured.
        /// </summary>
        private TimeSpan utcDateTimeOffsetForReprocessing; //offset time to apply if reprocessing & starting at a different time than actual launch
        private DateTime kmlWrittenDateTimeUTC; //used to determine when to add to KML file

        //variable to reason for flight mode switch
        private String reasonForFlightModeSwitch = "";

        /// <summary>
        /// Starts true and only ever turns false.
        /// </summary>
        private bool inAscent = true; //variable to say if it is ascent (false if descent)
        private double turnLatitude = Double.MinValue;  //last known good latitude during ascent (turn around point)
        private double turnLongitude = Double.MinValue; //last known good longitude during ascent
        private double turnAltitude = Double.MinValue;  //last known good altitude during ascent

        //arrays of altitudes for descent detection (last 30 data points)
        LinkedList<Double> ascentAltitudeLinkedList = new LinkedList<double>();

        //arrays of data for o3 calcs before turnaround (last 30 data points)
        LinkedList<double> ascentTotalColumnOzoneLinkedList = new LinkedList<double>();
        LinkedList<double> ascentTotalColumnOzoneWithExtrapolationLinkedList = new LinkedList<double>();
        
        private WindCalculator windCalculator;
        private LandingPointPredictor landingPointPredictor;

        private const double DESCENT_DETECTION_ALPHA = 0.1;       //pressure exponential filter constant for descent detection
        /// <summary>
        /// Starts at 0 and is never reset.
        /// </summary>
        private double averageAltitudeForDescentDetection;        //average altitude

        private BackgroundWorker backgroundWorker;
        private TcpClient tcpClient;
        private bool isReprocessing;

        /// <summary>
        /// Reads settings, opens the RAW, KML, pre-flight .dat and CSV files, and writes an initial
        /// DE1 file. An unknown pressure/altitude source or missing station PTU throws before any
        /// file is opened.
        /// </summary>
        public PacketProcessor(
            ProgramSettings programSettings, 
            ThermistorCalibrations thermistorCalibrations,
            bool forceInitialLaunchDetect, 
            bool useStationPressureForGeopotAlt
        )
        {
            this.programSettings = programSettings;
            this.thermistorCalibrations = thermistorCalibrations;
            this.forceInitialLaunchDetect = forceInitialLaunchDetect;
            this.useStationPressureForGeopotAlt = useStationPressureForGeopotAlt;

            // Replaces the pump efficiency built by the field initialiser.
            pumpEfficiency = programSettings.PumpEff;

            //set delegates to null in case they are unreferenced later            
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

            this.ozonesondeAttached = Properties.Settings.Default.ozonesondeAttached;
            this.hygrometerAttached = Properties.Settings.Default.hygrometerAttached;

            // This calibration is replaced if a hygrometer cal packet reports a different mirror
            // number.
            currentThermistorCalibration = thermistorCalibrations.GetCalibration(Properties.Settings.Default.hygroMirrorNumber);

            landingPointPredictor = new LandingPointPredictor(Properties.Settings.Default.stationLandingAltitude);

            // gps
            lastKnownGoodLatitude = Properties.Settings.Default.stationLatitude;
            // With the latitude above, the station position seeds the last good position.
            // Calculations, wind and the turn point use it until a good GPS fix arrives.
            lastKnownGoodLongitude = Properties.Settings.Default.stationLongitude;
            lastKnownGoodGPSAltitude = Properties.Settings.Default.stationAltitude;

            //set pressure altitude source
            if (Properties.Settings.Default.pressureAltitudeDataSource.Contains("iMet"))
            {
                // The setting is matched by substring in the order iMet, GPS, Intersema, and the
                // first match wins.
                this.pressureAltitudeDataSource = PressureAltitudeDataSource.radiosonde;
            }
            else if (Properties.Settings.Default.pressureAltitudeDataSource.Contains("GPS"))
            {
                this.pressureAltitudeDataSource = PressureAltitudeDataSource.gps;
            }
            else if (Properties.Settings.Default.pressureAltitudeDataSource.Contains("Intersema"))
            {
                this.pressureAltitudeDataSource = PressureAltitudeDataSource.intersema;
            }
            else
            {
                throw new Exception("Invalid pressure/altitude data source");
            }

            //initialise data structures            
            ptuxData = new PTUXData(pressureAltitudeDataSource);
            gpsData = new GPSData(pressureAltitudeDataSource);
            ozoneData = new OzoneData();
            hygroData = new HygroData(pressureAltitudeDataSource);

            //initialise input-type-dependent variables
            if (Properties.Settings.Default.dataSource.Contains("SkySonde Server")) //if real-time
            {
                this.isReprocessing = false;

                // Start, launch and last KML write times all begin at the current UTC time; the
                // launch time moves when flight mode starts.
                startUTCDateTime = DateTime.UtcNow;
                launchUTCDateTime = startUTCDateTime;
                kmlWrittenDateTimeUTC = startUTCDateTime;
            }
            else
            {
                this.isReprocessing = true;

                // Times start from the first time in the RAW file unless a different start is
                // configured.
                startUTCDateTime = ExtraCalculations.GetStartUTCDateTimeFromRAW(Properties.Settings.Default.reprocessingRAWFileName);

                if (Properties.Settings.Default.startAtDifferentDateTime)
                {
                    // This offset is added to every packet time in RunReprocessing.
                    utcDateTimeOffsetForReprocessing = Properties.Settings.Default.reprocessingStartDateTime - startUTCDateTime;
                    startUTCDateTime = Properties.Settings.Default.reprocessingStartDateTime;
                }

                launchUTCDateTime = startUTCDateTime;
                kmlWrittenDateTimeUTC = startUTCDateTime;
            }

            // The station PTU is then filled from the first good PTU(X) packet, and calculations
            // that need it throw until then.
            if (Properties.Settings.Default.useFirstRadiosondePacketForStationInfo)
            {
                this.stationPTUInitialized = false;
            }
            else
            {
                if (Double.IsNaN(Properties.Settings.Default.stationPressure)
                    || Double.IsNaN(Properties.Settings.Default.stationTemperature)
                    || Double.IsNaN(Properties.Settings.Default.stationHumidity)
                )
                {
                    throw new Exception("Invalid station PTU data somehow... was it not entered correctly into the config form, and the OK button's field checker fail?");
                }

                this.stationPTUInitialized = true;
            }

            //initialize output files
            FileHelper.SetupRAWFiles(out rawWriter, programSettings);
            FileHelper.SetupOutputFiles(out kmlWriter, out preDatWriter, startUTCDateTime, launchUTCDateTime, programSettings); //open KML file and .pre.dat (pre-flight mode) file
            // True only when the CSV file already exists and the data source is live.
            Boolean isSkySonde =   File.Exists(Properties.Settings.Default.outputDirectory + Properties.Settings.Default.outputSubdirectory + Properties.Settings.Default.outputFileCSV)
                                && Properties.Settings.Default.dataSource.Contains("SkySonde Server");
            FileHelper.SetupCSVFile(currentThermistorCalibration, isSkySonde); //open CSV file if needed
            // Written now so a DE1 file exists even if launch never happens; it is rewritten at
            // launch and at cleanup.
            FileHelper.WriteDe1File(startUTCDateTime, launchUTCDateTime, ozoneData, hygroData, hygroCalPacket, currentThermistorCalibration, ptuxData, reasonForFlightModeSwitch, pumpEfficiency); //write flight record file with blank / N/A entries
        }

        /// <summary>
        /// starts the data collection process...
        /// if using SkySonde Server mode this starts the background thread that listens to SkySonde Server
        /// if using reprocessing mode this starts the thread that reads in the RAW file
        /// </summary>
        public void StartDataCollection()
        {
            if (SetTitle != null)
                SetTitle(GetWindowTitle(true));

            if (Properties.Settings.Default.dataSource.Contains("SkySonde Server")) //if real-time mode
            {
                // Connect blocks the calling thread, and a failure throws before the worker
                // starts.
                tcpClient = new TcpClient();

                //connect to SkySonde Server
                tcpClient.Connect(
                    Properties.Settings.Default.serverAddress,
                    Properties.Settings.Default.serverPort
                );                

                backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
                backgroundWorker.WorkerSupportsCancellation = true;
                backgroundWorker.RunWorkerAsync();
            }
            else //reprocessing mode                
            {
                backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += new DoWorkEventHandler(RunReprocessing);
                backgroundWorker.WorkerSupportsCancellation = true;
                backgroundWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Real-time loop: when data is waiting, it reads one line, processes it on the UI thread,
        /// then appends it to the RAW file. It runs until cancelled. An exception in one pass is
        /// reported and the loop goes on.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            //set culture to InvariantCulture to avoid comparing as strings, where "0" == "0.0000" is false and unicode vs. utf8 matters
            System.Threading.Thread.CurrentThread.CurrentCulture = FileHelper.InvariantCultureInfo;

            //set culture to InvariantCulture to avoid comparing as strings, where "0" == "0.0000" is false and unicode vs. utf8 matters
            System.Threading.Thread.CurrentThread.CurrentUICulture = FileHelper.InvariantCultureInfo;

            String packetStr;
            DateTime packetDateTimeUTC;
            // One reader for the whole session, so lines it has buffered are read on later passes.
            StreamReader tcpReader = new StreamReader(tcpClient.GetStream());

            while (!backgroundWorker.CancellationPending)
            {
                try
                {
                    if (tcpClient != null && tcpClient.Connected)
                    {
                        if (tcpClient.Available > 0)
                        {
                            packetStr = tcpReader.ReadLine();
                            // Each packet is stamped with the system clock at receipt, not with
                            // any time inside the packet.
                            packetDateTimeUTC = DateTime.UtcNow;

                            if (!backgroundWorker.CancellationPending)
                            {
                                if (InvokingControl != null) //if we're on a separate thread, invoke changes to the GUI
                                {
                                    if (!backgroundWorker.CancellationPending)
                                    {
                                        // Invoke blocks until ProcessPacket finishes on the UI
                                        // thread, keeping packets in arrival order. With
                                        // InvokingControl null, a live packet is only logged to
                                        // RAW.
                                        InvokingControl.Invoke(new ProcessPacketDelegate(ProcessPacket), packetDateTimeUTC, packetStr);
                                    }
                                    else
                                    {
                                        ProcessPacket(packetDateTimeUTC, packetStr);
                                    }
                                }
                            }

                            lock (rawWriterLockObject)
                            {
                                // Each RAW line holds date, time with milliseconds, and packet,
                                // separated by commas. RunReprocessing expects exactly three
                                // fields, so a packet containing a comma would be skipped when
                                // reprocessing.
                                rawWriter.WriteLine(String.Format("{0:d4}/{1:d2}/{2:d2}, {3:d2}:{4:d2}:{5:d2}.{6:d3}, {7}", packetDateTimeUTC.Year, packetDateTimeUTC.Month, packetDateTimeUTC.Day, packetDateTimeUTC.Hour, packetDateTimeUTC.Minute, packetDateTimeUTC.Second, packetDateTimeUTC.Millisecond, packetStr));
                                rawWriter.Flush();
                            }
                        }
                        // Sleeps 50 ms after each poll while connected.
                        Thread.Sleep(50);
                    }
                }
                catch (Exception ex)
                {
                    ErrorStatusHandler.ReportStatus("Error in thread not caught by packet processor: " + ex.Message);
                }
            }

            // The RAW writer is closed under the same lock used for writing.
            lock (rawWriterLockObject)
            {
                if (rawWriter != null)
                {
                    rawWriter.Close();
                }
            }

            if (tcpClient != null)
            {
                if (tcpClient.Connected)
                {
                    tcpClient.GetStream().Close();
                }

                tcpClient.Close();
            }

            // Raised on the worker thread, not through InvokingControl.
            if (ThreadFinished != null)
                ThreadFinished();
        }

        /// <summary>
        /// This thread runs reprocessing in a background thread... 
        /// Note... that this thread is suspended while performing Invoke operations to process the packets.. so this is not quite
        /// a multi-threaded reprocessing model...
        /// </summary>
        private void RunReprocessing(object sender, DoWorkEventArgs e)
        {
            //set culture to InvariantCulture to avoid comparing as strings, where "0" == "0.0000" is false and unicode vs. utf8 matters
            System.Threading.Thread.CurrentThread.CurrentCulture = FileHelper.InvariantCultureInfo;

            //set culture to InvariantCulture to avoid comparing as strings, where "0" == "0.0000" is false and unicode vs. utf8 matters
            System.Threading.Thread.CurrentThread.CurrentUICulture = FileHelper.InvariantCultureInfo;

            char[] splitter = { ',' };

            // number of lines to run before sleeping for a moment to yeild CPU to other processes
            int reprocessingLinesBeforeSleep = 50;

            try
            {
                // The total is counted up front to compute progress.
                int numFileLines = FileHelper.NumFileLines(Properties.Settings.Default.reprocessingRAWFileName);
                using StreamReader raw_reader = new StreamReader(new FileStream(Properties.Settings.Default.reprocessingRAWFileName, FileMode.Open, FileAccess.Read));
                DateTime dateTimeUTC = startUTCDateTime;

                int lineCount = 0;
                int reprocessingLinesBeforeSleepRemaining = 0;

                while (!raw_reader.EndOfStream && !backgroundWorker.CancellationPending)
                {
                    String[] packet_team = raw_reader.ReadLine().Split(splitter);

                    // Lines that do not split into exactly three fields are skipped and not
                    // counted toward progress, so progress can end below 100 until the final 100
                    // is sent.
                    if (packet_team.Length == 3) //if valid
                    {
                        String dateStr = packet_team[0].Trim();
                        String timeStr = packet_team[1].Trim();
                        String packetStr = packet_team[2].Trim();

                        // Parsed under the invariant culture set above.
                        dateTimeUTC = DateTime.Parse(dateStr + " " + timeStr);

                        // Every packet moves by the same offset, so intervals are kept. Example: a
                        // RAW file starting 10:00:00 with a chosen start of 14:00:00 puts every
                        // packet 4 h later.
                        if (Properties.Settings.Default.startAtDifferentDateTime)
                        {
                            dateTimeUTC += utcDateTimeOffsetForReprocessing;
                        }                        

                        lineCount++;

                        float percentProgress = ((float)lineCount / (float)numFileLines) * 100.0f;

                        if (!backgroundWorker.CancellationPending)
                        {
                            if (InvokingControl != null) //if we're on a separate thread, invoke changes to the GUI
                            {
                                if (UpdateReprocessingProgress != null)
                                {
                                    InvokingControl.Invoke(new UpdateReprocessingDelegate(UpdateReprocessingProgress), percentProgress);
                                }

                                InvokingControl.Invoke(new ProcessPacketDelegate(ProcessPacket), dateTimeUTC, packetStr);
                            }
                            else
                            {
                                if (UpdateReprocessingProgress != null)
                                {
                                    UpdateReprocessingProgress(percentProgress);
                                }

                                ProcessPacket(dateTimeUTC, packetStr);
                            }
                        }
                    }
                    
                    // Counts every line read, valid or not; every 50 lines the thread sleeps 5 ms.
                    reprocessingLinesBeforeSleepRemaining++;

                    if (reprocessingLinesBeforeSleepRemaining >= reprocessingLinesBeforeSleep)
                    {
                        reprocessingLinesBeforeSleepRemaining = 0;

                        Thread.Sleep(5);
                    }
                }

                raw_reader.Close();

                if (!backgroundWorker.CancellationPending) //call delegates to signal we're finished
                {
                    if (InvokingControl != null) //if must invoke...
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
                    }
                    else
                    {
                        if (UpdateReprocessingProgress != null)
                        {
                            UpdateReprocessingProgress(100.0f);
                        }
                        
                        ErrorStatusHandler.ReportStatus("Successfully finished reprocessing data");
                        
                        if (ReprocessingFinished != null)
                        {
                            ReprocessingFinished();
                        }
                    }
                }

                // Reached after a normal or cancelled run. An exception jumps to the catch, which
                // raises ThreadFinished too.
                if (ThreadFinished != null)
                {
                    ThreadFinished();
                }
            }
            catch (Exception ex)
            {
                ErrorStatusHandler.ReportError(ex.ToString());
                if (ThreadFinished != null)
                {
                    ThreadFinished();
                }
            }
        }

        
        /**
         * How long (seconds) a pressure/altitude value stays valid while in flight mode
         */
        private const int SECONDS_UNTIL_PRESSURE_ALTITUDE_EXPIRATION_AFTER_LAUNCH = 30;

        /**
         * Time between two KML track points in seconds (above 5000 m over the station).
        */
        private const int ASCENT_RATE_CALCULATION_INTERVAL = 30;

        private DateTime currentDateTime;

        /// <summary>
        /// Takes a UTC DateTime and finds the most recent pressure and altitude, picking from gps,
        /// intersema and radiosonde
        /// </summary>
        private void GetLatestPressureAndAltitude(DateTime currentDateTimeUTC, out double latestPressure, out double latestAltitude)
        {
            // Both outputs stay NaN unless the configured source has parsed and calculated data;
            // no other instrument is used instead. In flight mode, data older than 30 s also gives
            // NaN, for example a last PTU at 12:00:00 read at 12:00:31. Before flight mode there
            // is no age limit.
            latestPressure = Double.NaN;
            latestAltitude = Double.NaN;

            if (pressureAltitudeDataSource == PressureAltitudeDataSource.radiosonde)
            {
                if (   ptuxData != null 
                    && ptuxData.PacketDataInitialized 
                    && ptuxData.PacketCalcsInitialized)
                {
                    if (inFlightMode)
                    {
                        if ((currentDateTimeUTC - ptuxData.DateTimeUTC).TotalSeconds > SECONDS_UNTIL_PRESSURE_ALTITUDE_EXPIRATION_AFTER_LAUNCH)
                        {
                            return; //!!! invalid...use iMet GPS to get altitude & use iMet pressure only for ascent rate calculation purposes
                        }
                    }

                    latestPressure = ptuxData.Pressure;
                    latestAltitude = ptuxData.Altitude;
                }
            }
            else if (pressureAltitudeDataSource == PressureAltitudeDataSource.gps)
            {
                // GPS counts only with a good fix; while the fix is lost the result stays NaN.
                if (  gpsData != null 
                    && gpsData.PacketDataInitialized
                    && gpsData.PacketCalcsInitialized
                    && gpsData.GoodGPSFix())
                {
                    if (inFlightMode)
                    {
                        if ((currentDateTimeUTC - gpsData.DateTimeUTC).TotalSeconds > SECONDS_UNTIL_PRESSURE_ALTITUDE_EXPIRATION_AFTER_LAUNCH)
                        {
                            return; //!!! invalid...use iMet GPS to get altitude & use iMet pressure only for ascent rate calculation purposes
                        }
                    }

                    latestPressure = gpsData.GPSPressure;
                    latestAltitude = gpsData.Altitude;
                }
            }
            else if (pressureAltitudeDataSource == PressureAltitudeDataSource.intersema)
            {
                if (   hygroData != null
                    && hygroData.PacketDataInitialized
                    && hygroData.PacketCalcsInitialized)
                {
                    if (inFlightMode)
                    {
                        if ((currentDateTimeUTC - hygroData.DateTimeUTC).TotalSeconds > SECONDS_UNTIL_PRESSURE_ALTITUDE_EXPIRATION_AFTER_LAUNCH)
                        {
                            return; //!!! invalid...use iMet GPS to get altitude & use iMet pressure only for ascent rate calculation purposes
                        }
                    }

                    latestPressure = hygroData.Pressure;
                    latestAltitude = hygroData.Altitude;
                }
            }
        }
                
        //Ascent and Descent detection variables
        private const int ASCENT_DESCENT_DETECTION_DATA_POINTS = 30; //how many data points before we check for descent or ascent rolloff

        //Launch and flight mode detection variables
        private bool forceInitialLaunchDetect;
        
        //Heights for the calculations
        private bool useStationPressureForGeopotAlt; //if true, station pressures will be used for radiosonde geopotential height calcs below the flight

        //thermistor calibration variables
        private ThermistorCalibrations thermistorCalibrations;
        private Boolean stationPTUInitialized;  //Is the station PTU valid for our calcs?
        private ThermistorCalibrations.Calibration currentThermistorCalibration;
        private ProgramSettings programSettings;

        /***************************************************************************************
         * this function processes one packet.. whether being on the main thread,
         * or on the SkySonde reception thread or the reprocessing thread
         * **************************************************************************************
         */
        public void ProcessPacket(DateTime dateTime, String packetStr)
        {
            try
            {
                this.currentDateTime = dateTime;
                // Before flight mode the launch time equals the start time, so elapsed time counts
                // from the start.
                elapsedUTCTime = dateTime - launchUTCDateTime; //calculate new elapsed time                    

                // update the GUI values !!!!
                if (Properties.Settings.Default.dataSource.Contains("SkySonde Server")) //if real-time, update the displayed clock
                {
                    // The displayed clock is updated only in real-time mode.
                    if (SetTime != null)
                    {
                        SetTime(dateTime, elapsedUTCTime);
                    }
                }

                // Check for a valid packet (for error checking but not verification) based on length
                if (packetStr.Length >= 4)
                {
                    // Characters 2 and 3 hold the packet ID in hex. Strings shorter than 4
                    // characters are dropped without a message, and unknown IDs change nothing. A
                    // non-hex ID throws and is reported by the catch below.
                    byte packetID = byte.Parse(packetStr.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);

                    if (packetID == PACKET_PTU || packetID == PACKET_PTUX)
                    {
                        //Status update now handled in ProcessPTUX
                        ProcessPTUX(dateTime, packetStr, packetID);
                    }
                    else if (packetID == PACKET_GPS || packetID == PACKET_GPSX)
                    {
                        //Status update now handled in ProcessGPSX
                        ProcessGPSX(dateTime, packetStr, packetID);
                    }
                    else if (packetID == PACKET_XDATA && packetStr.Length >= 10)
                    {
                        //Status update now handled in ProcessOzoneXDATA and ProcessHygrometerXDATA
                        byte dataID     = byte.Parse(packetStr.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
                        // XDATA needs at least 10 characters. Characters 6 and 7 give the
                        // instrument ID and 8 and 9 the daisy-chain index; for example, "10" there
                        // parses to 16, the hygrometer.
                        byte daisyIndex = byte.Parse(packetStr.Substring(8, 2), System.Globalization.NumberStyles.HexNumber);

                        if (dataID == PACKET_XDATA_OZONE || dataID == PACKET_XDATA_OZONE_X1)
                        {
                            //Check for and handle any valid ozonesonde XDATA packets
                            ProcessOzoneXDATA(dateTime, packetStr, daisyIndex);
                        }
                        else if (dataID == PACKET_XDATA_HYGRO)
                        {
                            //Check for and handle any valid hygrometer XDATA packets
                            ProcessHygrometerXDATA(dateTime, packetStr, daisyIndex);
                        }
                        else
                        {
                            //Plugins
                            foreach (PluginBase plugin in PluginLoader.EnabledPluginList)
                            {
                                // Unrecognised XDATA goes to every enabled plugin. The OTHER light
                                // is set whether or not any plugin used it.
                                plugin.ParsePacket(packetStr, dateTime);
                            }

                            if (SetStatus != null)
                            {
                                SetStatus(StatusIndicator.OTHER);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorStatusHandler.ReportError("Error while processing packet:\n\n" + ex.ToString());
            }
        }

        private void GetPTUAltForCalculations(
            PTUXData ptuxData,
            InstrumentData instrumentData,
            DateTime dateTimeUTC,
            out double pressure,
            out double temperature,
            out double humidity,
            out double altitude)
        {
            // Until this instrument's calcs are initialised, the configured station pressure,
            // temperature, humidity and altitude are used. After that, pressure and altitude come
            // from the chosen source and may be NaN. Temperature and humidity always come from the
            // PTU(X) data, whatever the source.
            if (instrumentData.PacketCalcsInitialized)
            {
                GetLatestPressureAndAltitude(dateTimeUTC, out pressure, out altitude);
                temperature = ptuxData.Temperature;
                humidity = ptuxData.Humidity;
            }
            else
            {
                // Thrown while the station PTU still waits for the first radiosonde packet.
                // CalculationsBeforeOutput catches and reports it.
                if (!this.stationPTUInitialized) //if station PTU should have been set but isnt.. and we absolutely need to use it right now in this function...
                {
                    throw new Exception("No good station PTU available for calculations, possibley bad first radiosonde PTU/X packet received.  Try restarting this program.  ");
                }

                pressure = Properties.Settings.Default.stationPressure;
                temperature = Properties.Settings.Default.stationTemperature;
                humidity = Properties.Settings.Default.stationHumidity;
                altitude = Properties.Settings.Default.stationAltitude;
            }
        }

        // performs all calculations that are required before outputing anything
        // this allows us to do all calculations on one instrument at once (at the 
        // time it outputs the new UTX.  This way the relavent PTU for all of the 
        // instruments is the most recently received PTU, ALWAYS.  (before it duplicated
        // the packet and only output once all packets were received
        private void CalculationsBeforeOutput(DateTime dateTimeUTC)
        {
            try
            {
                // Each instrument is calculated only after it has parsed a packet. An exception in
                // any step ends this pass, so later instruments and UpdatedData are skipped for
                // this packet.
                if (ptuxData.PacketDataInitialized)
                {
                    double pressureForCalcs, temperatureForCalcs, humidityForCalcs, heightForCalcs;
                    GetPTUAltForCalculations(ptuxData, ptuxData, dateTimeUTC, out pressureForCalcs, out temperatureForCalcs, out humidityForCalcs, out heightForCalcs);
                    ptuxData.Calculations(pressureForCalcs, heightForCalcs,
                                          lastKnownGoodLatitude, lastKnownGoodLongitude,
                                          inFlightMode, inAscent,
                                          this.stationPTUInitialized);
                }

                if (gpsData.PacketDataInitialized)
                {
                    double pressureForCalcs, temperatureForCalcs, humidityForCalcs, heightForCalcs;
                    GetPTUAltForCalculations(ptuxData, gpsData, dateTimeUTC, out pressureForCalcs, out temperatureForCalcs, out humidityForCalcs, out heightForCalcs);
                    // windCalculator stays null until flight mode is entered.
                    gpsData.Calculations(pressureForCalcs, heightForCalcs, temperatureForCalcs, humidityForCalcs, windCalculator);
                }

                if (ozoneData.PacketDataInitialized)
                {
                    double pressureForCalcs, temperatureForCalcs, humidityForCalcs, heightForCalcs;
                    GetPTUAltForCalculations(ptuxData, ozoneData, dateTimeUTC, out pressureForCalcs, out temperatureForCalcs, out humidityForCalcs, out heightForCalcs);
                    ozoneData.Calculations(pressureForCalcs, pumpEfficiency, inFlightMode, inAscent);
                }

                if (hygroData.PacketDataInitialized)
                {
                    double pressureForCalcs, temperatureForCalcs, humidityForCalcs, heightForCalcs;
                    GetPTUAltForCalculations(ptuxData, hygroData, dateTimeUTC, out pressureForCalcs, out temperatureForCalcs, out humidityForCalcs, out heightForCalcs);
                    hygroData.Calculations(pressureForCalcs, heightForCalcs, temperatureForCalcs, humidityForCalcs, currentThermistorCalibration, inFlightMode, inAscent);
                }

                double latestPressure, latestAltitude;
                GetLatestPressureAndAltitude(dateTimeUTC, out latestPressure, out latestAltitude);

                // Listeners get pressure and altitude from the configured source, with the same
                // expiry rule.
                if (UpdatedData != null)
                {
                    UpdatedData(
                        ptuxData.ShallowCopy(),
                        gpsData.ShallowCopy(),
                        ozoneData.ShallowCopy(),
                        hygroData.ShallowCopy(),
                        latestPressure, 
                        latestAltitude
                    );
                }
            }
            catch (Exception ex)
            {
                ErrorStatusHandler.ReportError("Calculation Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Processes a PTU or PTUX packet after validating it and performing calculations
        /// </summary>
        private void ProcessPTUX(DateTime dateTime, String packetStr, byte packetID)
        {
            // The previous packet set is output before this PTU(X) is parsed. Each line therefore
            // holds the last PTU(X) plus whatever other instrument data is current. Calculations
            // are judged against this packet's arrival time, which the 30 s flight-mode expiry
            // uses. The first PTU(X) of a session writes nothing; output starts with the second.
            if (ptuxData.PacketDataInitialized)
            {
                //output last packet if packets have been parsed for ptux
                CalculationsBeforeOutput(dateTime);
                // The CSV row carries the previous PTU(X) packet's time, not this packet's time.
                WriteCSVData(ptuxData.DateTimeUTC); //write CSV file
                
                if (inFlightMode)
                {
                    WriteDatData(fltDatWriter);
                }                
                else
                {
                    WriteDatData(preDatWriter);
                }

                // All four instruments are flagged as written. Both writers emit NaN columns for
                // any instrument whose flag is set, so values already on a line are not repeated.
                ptuxData.PacketDataAlreadyOutput = true;
                gpsData.PacketDataAlreadyOutput = true;
                ozoneData.PacketDataAlreadyOutput = true;
                hygroData.PacketDataAlreadyOutput = true;
            }

            // A packet that fails to parse returns here, after the previous set was written. It
            // gets no launch or descent check and no status light.
            if (!ptuxData.ParsePacket(packetStr, dateTime))
            {
                ErrorStatusHandler.ReportStatus("Invalid PTU(X) packet received at " + dateTime.ToLongTimeString());
                return; //bad packet received
            }

            // Station PTU is captured from the first parsed packet that has pressure, temperature
            // and humidity all present. A packet with any NaN leaves it unset, and the next packet
            // is tried. The values go only into the in-memory settings. This runs before any
            // calculation, because calculations first run when the next PTU(X) arrives.
            if (!this.stationPTUInitialized && Properties.Settings.Default.useFirstRadiosondePacketForStationInfo)
            {
                //if station PTU has NOT been initialized and we are supposed to use the first radiosonde packet station info..
                //AND this radiosonde packet had good data in it...
                if (   !Double.IsNaN(ptuxData.Pressure)
                    && !Double.IsNaN(ptuxData.Temperature)
                    && !Double.IsNaN(ptuxData.Humidity))
                {
                    Properties.Settings.Default.stationPressure =   ptuxData.Pressure;
                    Properties.Settings.Default.stationTemperature = ptuxData.Temperature;
                    Properties.Settings.Default.stationHumidity = ptuxData.Humidity;

                    this.stationPTUInitialized = true;
                }
            }

            //Check for launch if we're not in flight mode
            if (!inFlightMode)
            {
                double latestPressureForLaunchDetect, latestAltitudeForLaunchDetect;
                GetLatestPressureAndAltitude(dateTime, out latestPressureForLaunchDetect, out latestAltitudeForLaunchDetect);

                // INVALID: if pressure source is gps and the altitude is more than 15m below the station altitude,
                // set the altitude to 0 so that no launch is detected

                if (   pressureAltitudeDataSource == PressureAltitudeDataSource.gps
                    && Properties.Settings.Default.stationAltitude - latestAltitudeForLaunchDetect > 15)
                {
                    // With GPS as the source, a fix more than 15 m below the station altitude
                    // gives altitude 0, which fails the positive check below and blocks launch.
                    // Example: station 1600 m and GPS 1580 m differ by 20 m, so no launch.
                    latestAltitudeForLaunchDetect = 0;
                }

                // NaN pressure or altitude fails these comparisons, so no launch is tested without
                // current data. When forceInitialLaunchDetect is set, the detector is not called,
                // and the first PTU(X) with positive pressure and altitude enters flight mode.
                if (   latestAltitudeForLaunchDetect > 0 
                    && latestPressureForLaunchDetect > 0
                    && (forceInitialLaunchDetect
                        || launchDetector.TestForLaunchDetection(latestPressureForLaunchDetect, latestAltitudeForLaunchDetect, dateTime)))
                {
                    reasonForFlightModeSwitch = launchDetector.ReasonForFlightModeSwitch;
                    ErrorStatusHandler.ReportStatus(launchDetector.StatusText);
                    // The detector's rollback count sets how many buffered pre-flight lines are
                    // copied into the flight file.
                    SwitchToFlightMode(dateTime, (Int32)launchDetector.PointsToRollBack);
                }
            }
            
            // if an ascent has been detected:
            double latestPressure, latestAltitude;
            // Read again after a possible switch, because the 30 s expiry applies only once flight
            // mode is on.
            GetLatestPressureAndAltitude(dateTime, out latestPressure, out latestAltitude);

            // Descent detection runs only during ascent in flight mode, and only when both
            // pressure and altitude are current. An expired source gives NaN and skips the update.
            // The filter weights each new altitude by 0.1 and starts from 0, so the average climbs
            // toward the true altitude: a steady 1000 m gives 100, 190, 271 m. That rising ramp
            // can never meet the falling test below.
            if (inAscent && inFlightMode && !Double.IsNaN(latestAltitude) && !Double.IsNaN(latestPressure))
            {                
                //alpha-beta filter descent detection:
                averageAltitudeForDescentDetection = DESCENT_DETECTION_ALPHA * latestAltitude + (1 - DESCENT_DETECTION_ALPHA) * averageAltitudeForDescentDetection;

                //keep pressure and time for last # data points over physical ascent detection height
                ascentAltitudeLinkedList.AddLast(averageAltitudeForDescentDetection);

                //store O3 at last 30 data points as well
                if (ozoneData.PacketCalcsInitialized)
                {
                    ascentTotalColumnOzoneLinkedList.AddLast(ozoneData.TotalColumnOzone);
                    ascentTotalColumnOzoneWithExtrapolationLinkedList.AddLast(ozoneData.TotalColumnOzoneWithExtrapolation);
                }

                // The 31st value removes the oldest, so the window holds 30 filtered altitudes.
                // Descent is declared when the newest is at least 100 m below the oldest, for
                // example 20000 m then 19895 m.
                if (ascentAltitudeLinkedList.Count > ASCENT_DESCENT_DETECTION_DATA_POINTS) //if there are enough data points...
                {
                    ascentAltitudeLinkedList.RemoveFirst(); //remove the leftmost pressure

                    // The ozone lists are trimmed only once the altitude window is full and they
                    // have reached 45 entries, so they settle at 44 values. Values are added only
                    // when ozone calcs exist, so these lists can be shorter than the altitude
                    // list.
                    if (ascentTotalColumnOzoneLinkedList.Count >= (int)(ASCENT_DESCENT_DETECTION_DATA_POINTS * 1.5))
                    {
                        ascentTotalColumnOzoneLinkedList.RemoveFirst();
                        ascentTotalColumnOzoneWithExtrapolationLinkedList.RemoveFirst();
                    }

                    const double DESCENT_DETECTION_ALTITUDE_ROLLOFF_MINIMUM = -100;

                    //calc delta change in pressure for descent calcs
                    //if last altitude - first altitude < rolloff --> ITS A DESCENTTTTT!
                    if ((ascentAltitudeLinkedList.Last.Value - ascentAltitudeLinkedList.First.Value) <= DESCENT_DETECTION_ALTITUDE_ROLLOFF_MINIMUM)
                    {
                        // inAscent is never set back to true in this class, so the turn, the KML
                        // switch and the ozone-at-turn step happen at most once.
                        inAscent = false;

                        ascentAltitudeLinkedList.Clear(); //clear the ascent pressure points array

                        if (SetTitle != null)
                            SetTitle(GetWindowTitle(true));

                        //Store last good lat, long & GPS as turn around point and store what's needed for descent predictions
                        turnLatitude = lastKnownGoodLatitude;
                        // The turn point is the last good GPS position. If no good fix has
                        // arrived, that is still the station position from settings.
                        turnLongitude = lastKnownGoodLongitude;
                        turnAltitude = lastKnownGoodGPSAltitude;

                        FileHelper.SwitchToDescentKML(kmlWriter, previouslyWrittemKMLLatitude, previouslyWrittemKMLLongitude, previouslyWrittemKMLAltitude);

                        // Average the stored total column ozone values (ignoring zeros) to get the value at the turn
                        List<double> ascentTotalColumnOzonePumpTempCorrected = ascentTotalColumnOzoneLinkedList.ToList<double>();
                        List<double> ascentTotalColumnOzonePumpTempCorrected2 = ascentTotalColumnOzoneWithExtrapolationLinkedList.ToList<double>();
                        // Zeros are dropped so they do not pull the turn average down.
                        ascentTotalColumnOzonePumpTempCorrected.RemoveAll(value => value == 0);
                        ascentTotalColumnOzonePumpTempCorrected2.RemoveAll(value => value == 0);
                        
                        double averageTotalTimeOzoneBeforeTurn = 0;
                        // At least two non-zero values are needed; otherwise the average stays 0
                        // and nothing is set. Only the oldest quarter of the list is averaged,
                        // with a minimum of one value. Example: 44 values average the first 11,
                        // while 3 values average only the first one.
                        if (ascentTotalColumnOzonePumpTempCorrected.Count > 1) // gets the average low elevation column ozone
                        {
                            int count = ascentTotalColumnOzonePumpTempCorrected.Count / 4;
                            if (count < 1)
                                count = 1;

                            for (int k = 0; k < count; k++)
                            {
                                averageTotalTimeOzoneBeforeTurn += ascentTotalColumnOzonePumpTempCorrected[k];
                            }

                            averageTotalTimeOzoneBeforeTurn /= count;
                        }

                        double averageTotalTimeOzoneBeforeTurnWithExtrap = 0;
                        if (ascentTotalColumnOzonePumpTempCorrected2.Count > 1) // gets the average low elevation column ozone, including mirrored ozone extrapolation
                        {
                            int count = ascentTotalColumnOzonePumpTempCorrected2.Count / 4;
                            if (count < 1)
                                count = 1;

                            for (int k = 0; k < count; k++)
                            {
                                averageTotalTimeOzoneBeforeTurnWithExtrap += ascentTotalColumnOzonePumpTempCorrected2[k];
                            }

                            averageTotalTimeOzoneBeforeTurnWithExtrap /= count;
                        }
                        
                        // Both averages must be non-zero and ozone calcs initialised, otherwise
                        // the turn values stay unset.
                        if (   averageTotalTimeOzoneBeforeTurn != 0 
                            && averageTotalTimeOzoneBeforeTurnWithExtrap != 0 
                            && ozoneData.PacketCalcsInitialized)
                        {
                            ozoneData.SetTotalColumnOzoneAtTurn(averageTotalTimeOzoneBeforeTurn, averageTotalTimeOzoneBeforeTurnWithExtrap);
                        }
                    }
                }
            }

            //update Live window with new values:
            if (SetStatus != null)
            {
                if (packetID == PACKET_PTU)
                    SetStatus(StatusIndicator.PTU);

                if (packetID == PACKET_PTUX)
                    SetStatus(StatusIndicator.PTUX);
            }
        }

        /// <summary>
        /// Processes a GPS or GPSX packet after validating it and performing calculations
        /// </summary>
        private void ProcessGPSX(DateTime dateTime, String packetStr, byte packetID)
        {
            if (!gpsData.ParsePacket(packetStr, dateTime))
            {
                ErrorStatusHandler.ReportStatus("Invalid GPS(X) packet received at " + dateTime.ToLongTimeString());
                return; //bad packet received
            }

            double latestPressure, latestAltitude;
            GetLatestPressureAndAltitude(dateTime, out latestPressure, out latestAltitude);

            //record most recent valid gps and output it to KML
            if (gpsData.GoodGPSFix())
            {
                lastKnownGoodLatitude = gpsData.Latitude;
                lastKnownGoodLongitude = gpsData.Longitude;
                lastKnownGoodGPSAltitude = gpsData.Altitude;
                
                // Below station altitude plus 5000 m every good fix goes to the track; above that,
                // one point per 30 s. Example: a station at 1600 m switches at 6600 m.
                int secondsInterval = ASCENT_RATE_CALCULATION_INTERVAL;                                              //by default, only add point every 30s
                
                if (gpsData.Altitude < (Properties.Settings.Default.stationAltitude+5000))                           //if the altitude is less than 5000 m above station height...
                {
                    secondsInterval = 0;                                                                        //..write all points to KML
                }
                
                // The interval is measured from the packet time of the last written point.
                if (((dateTime - kmlWrittenDateTimeUTC).TotalSeconds >= secondsInterval))                           //if its been secondsInterval seconds since we wrote to the kmlfile...
                {
                    kmlWriter.WriteString(String.Format("{0:0.00000000}," + "{1:0.00000000}," + "{2}\n", gpsData.Longitude, gpsData.Latitude, gpsData.Altitude));
                    kmlWriter.Flush();

                    previouslyWrittemKMLLatitude = gpsData.Latitude;
                    previouslyWrittemKMLLongitude = gpsData.Longitude;
                    previouslyWrittemKMLAltitude = gpsData.Altitude;
                    kmlWrittenDateTimeUTC = dateTime;
                }

                // The prediction is updated only in descent and only on good fixes. Its pressure
                // may be NaN if the source has expired.
                if (!inAscent) //if descent is detected...
                {
                    //make a descent prediction         
                    landingPointPredictor.UpdatePredictedPoint(latestPressure, ptuxData.AscentRate, gpsData.WindSpeed, gpsData.WindDirection, gpsData.Latitude, gpsData.Longitude);
                }
            }

            //Get GPRMC and GPGGA strings - iMet packets contain wind speed in m/s,
            //so their values must be converted to knots, their true definition.
            if (Properties.Settings.Default.enableGPSOutput) //if sending GPS NMEA output...
            {
                // The cast truncates toward zero before Abs, giving the degree magnitude: -40.5
                // gives 40 degrees and 30.0000 minutes, written "4030.0000,S". Longitude uses
                // three degree digits.
                int latDegrees = Math.Abs((int)gpsData.Latitude);                                               //in decimal degrees
                double latMinutes = (Math.Abs(gpsData.Latitude) - latDegrees) * 60;                             //in decimal minutes
                string northSouth = "N";
                if (gpsData.Latitude < 0) northSouth = "S";

                int lonDegrees = Math.Abs((int)gpsData.Longitude);                                              //in decimal degrees
                double lonMinutes = (Math.Abs(gpsData.Longitude) - lonDegrees) * 60;                            //in decimal minutes
                string eastWest = "E";
                if (gpsData.Longitude < 0) eastWest = "W";

                // Sentences are built for every parsed GPS packet, good fix or not, and GGA always
                // reports fix quality 1.
                string gpgga = String.Format("$GPGGA," + "{0:d2}{1:d2}{2:d2}," + "{3:d2}{4:00.0000}," + "{5}," + "{6:d3}{7:00.0000}," + "{8}," + "1," + "{9:d2}," + ",{10:0.0}," + "M," + ",M," + ",", dateTime.Hour, dateTime.Minute, dateTime.Second, latDegrees, latMinutes, northSouth, lonDegrees, lonMinutes, eastWest, gpsData.NumSats, gpsData.Altitude);
                string ggaChecksumVal = ExtraCalculations.GetNMEAChecksum(gpgga); 
                // Each sentence gets "*", its checksum and CR LF.
                gpgga = gpgga + "*" + ggaChecksumVal + "\r\n";

                // Example: 10 m/s gives 19.4 knots.
                double windSpeedKnots = gpsData.WindSpeed * 1.94384449;             //convert iMet wind speed (m/s) to knots
                // A "from" of 270 gives a "to" of 90, and 90 gives 270.
                double upperWindDirTo = (gpsData.WindDirection + 180.0) % 360.0;    //convert iMet wind direction to a direction to

                // The date field is ddmmyy, taken from the packet time.
                string gprmc = String.Format("$GPRMC," + "{0:d2}{1:d2}{2:d2},A," + "{3:d2}{4:00.0000}," + "{5}," + "{6:d3}{7:00.0000}," + "{8}," + "{9:000.0}," + "{10:000.0}," + "{11:d2}{12:d2}{13}" + ",,,A", dateTime.Hour, dateTime.Minute, dateTime.Second, latDegrees, latMinutes, northSouth, lonDegrees, lonMinutes, eastWest, windSpeedKnots, upperWindDirTo, dateTime.Day, dateTime.Month, dateTime.ToString("yy"));
                
                string rmcChecksumVal = ExtraCalculations.GetNMEAChecksum(gprmc);
                gprmc = gprmc + "*" + rmcChecksumVal + "\r\n";

                if (GPSNMEAOutput != null) //if a delegate to output the strings exists...
                {
                    GPSNMEAOutput(gpgga); //... output gpgga
                    GPSNMEAOutput(gprmc); //... output gprmc
                }

                // The PTU sentence is sent only after PTU calculations have run.
                if (ptuxData.PacketCalcsInitialized)
                {
                    string gppt = String.Format("$GPPTU,{0:0.00},{1:0.00},{2:0.00},{3:0.00}", ptuxData.Pressure, ptuxData.Temperature, ptuxData.Humidity, ptuxData.Altitude);
                    string gpptChecksumVal = ExtraCalculations.GetNMEAChecksum(gppt);
                    gppt = gppt + "*" + gpptChecksumVal + "\r\n";

                    if (GPSNMEAOutput != null) //if a delegate to output the strings exists...                    
                        GPSNMEAOutput(gppt); //... output gppt messages
                }
            }

            //Update Live window with new values:
            if (SetStatus != null)
            {
                if (packetID == PACKET_GPS)
                    SetStatus(StatusIndicator.GPS);

                if (packetID == PACKET_GPSX)
                    SetStatus(StatusIndicator.GPSX);
            }           
        }        

        /// <summary>
        /// Processes Ozonesonde XDATA packet after validating it and performing calculations
        /// </summary>
        private void ProcessOzoneXDATA(DateTime dateTime, String packetStr, byte daisyChainIndex)
        {
            // The chain index is checked first, then whether an ozonesonde is attached, then the
            // parse. Both ozone XDATA IDs arrive here.
            if (   Properties.Settings.Default.multipleOzonesondesAttached
                && Properties.Settings.Default.ozonesondeChainNumber != daisyChainIndex)
            {
                ErrorStatusHandler.ReportStatus("Multiple ozonesondes enabled, other dc index ozone packet ignored");
                return; //the desired ozone dc index is not set
            }
            else if (!this.ozonesondeAttached)
            {
                ErrorStatusHandler.ReportStatus("Warning: Ozonesonde packet received and ignored.  Reprocess with ozonesonde enabled.  ");
                return; //Ozonesonde not actually attached, ignoring packet                        
            }
            else if (!this.ozoneData.ParsePacket(packetStr, dateTime))
            {
                ErrorStatusHandler.ReportStatus("Invalid ozone packet received at " + dateTime.ToLongTimeString());
                return; //bad packet received
            }
            else
            {
                if (SetStatus != null)
                {
                    SetStatus(StatusIndicator.O3);
                }                
            }
        }

        /// <summary>
        /// Processes Hygrometer XDATA packet after validating it and performing calculations
        /// </summary>
        private void ProcessHygrometerXDATA(DateTime dataDateTime, String packetStr, int daisyChainIndex)
        {
            // The chain index is checked before the attached flag, so with several hygrometers
            // enabled, a packet from another index is dropped with that message first.
            if (Properties.Settings.Default.multipleHygrometersAttached
                && Properties.Settings.Default.hygrometerChainNumber != daisyChainIndex)
            {
                    ErrorStatusHandler.ReportStatus("Multiple hygrometers enabled, other dc index hygro packet ignored");
                    return; //the desired hygro dc index is not set
            }
            else if (!hygrometerAttached)
            {
                ErrorStatusHandler.ReportStatus("Warning: Hygrometer packet received and ignored.  Reprocess with hygrometer enabled.  ");
                return; //Hygrometer not actually attached, ignoring packet
            }

            // The packet type sits at characters 10 and 11, so a shorter packet throws here and
            // ProcessPacket reports it.
            byte hygrometerPacketType = byte.Parse(packetStr.Substring(10, 2), System.Globalization.NumberStyles.HexNumber);

            if (hygrometerPacketType == HYGRO_PACKET_TYPE_DATA || hygrometerPacketType == HYGRO2017_PACKET_TYPE_DATA) //Hydro Data packet
            {
                if (!this.hygroData.ParsePacket(packetStr, dataDateTime))
                {                    
                    ErrorStatusHandler.ReportStatus("Invalid hygro packet received at " + dataDateTime.ToLongTimeString());
                    return; //bad packet received
                }
                else
                {
                    if (SetStatus != null)
                    {
                        SetStatus(StatusIndicator.H2O);
                    }
                }
            }
            else if (hygrometerPacketType == HYGRO_PACKET_TYPE_CAL || hygrometerPacketType == HYGRO_PACKET_TYPE_CAL_WITH_FIRMWARE_VERSION || hygrometerPacketType == HYGRO2017_PACKET_TYPE_CAL_WITH_FIRMWARE_VERSION)
            {
                // With cal packets ignored, the previous hygroCalPacket and calibration stay in
                // use and no status light is set.
                if (Properties.Settings.Default.hygroIgnoreCalibrationPackets)
                {
                    return;
                }

                //create a new calibration packet
                hygroCalPacket = new HygroCalPacket(packetStr, hygrometerPacketType, dataDateTime);

                //sanity checking on hygro cals for frostpoint calculations
                //check if the received on-board thermistor number matches what's in the config
                string receivedMirrorNumber = String.Format("{0:d4}", hygroCalPacket.MirrorNumber);
                // The mirror number is compared as four zero-padded digits, so 42 becomes "0042".
                // hygroCalPacket has already been replaced above, so even a packet that fails a
                // check below is used in later CSV and DE1 output. On a mismatch with either the
                // setting or the loaded calibration, the received mirror's calibration is loaded
                // and saved, and no coefficient check runs for this packet.
                if (   receivedMirrorNumber != Properties.Settings.Default.hygroMirrorNumber
                    || receivedMirrorNumber != currentThermistorCalibration.ThermistorNumber)
                {
                    ErrorStatusHandler.ReportStatus("Warning: hygrometer's on-board calibration (" + hygroCalPacket.MirrorNumber + ") does not match selected mirror calibration number (" + Properties.Settings.Default.hygroMirrorNumber + ")");

                    currentThermistorCalibration = thermistorCalibrations.GetCalibration(receivedMirrorNumber);
                    Properties.Settings.Default.hygroMirrorNumber = receivedMirrorNumber;
                    // Saving persists the received mirror number to user settings, so later runs
                    // start with it.
                    Properties.Settings.Default.Save();
                }
                else if (hygroCalPacket.IsFitHighQuality())
                {
                    List<double> receivedCoeffList = hygroCalPacket.FitHighQuality6PointCoeffList;

                    if (receivedCoeffList.Count != 6)
                    {
                        ErrorStatusHandler.ReportError("Invalid hygro cal coeffs list received (not correct length)");
                        return;
                    }

                    // The loaded high-quality fit must also have exactly six coefficients to be
                    // compared.
                    if (currentThermistorCalibration.FitHighQuality == null
                        || currentThermistorCalibration.FitHighQuality.Coefficients.Count != 6)
                    {
                        ErrorStatusHandler.ReportError("Selected hygro cal fit doesn't match coefficient length of received cal");
                        return;
                    }

                    List<double> savedCoeffList = currentThermistorCalibration.FitHighQuality.Coefficients;

                    // Each coefficient must lie within 1% of the saved one, relative to the saved
                    // value. Example: saved 2.0 and received 2.03 is 1.5% off and gets reported.
                    // The loop stops at the first mismatch, giving one error per packet.
                    // Mismatches are only reported; the calibration in use does not change.
                    for (int k = 0; k < 6; k++)
                    {
                        if (Math.Abs((receivedCoeffList[k] - savedCoeffList[k]) / savedCoeffList[k]) * 100 > 1.0)
                        {
                            ErrorStatusHandler.ReportError("Received unrecognized high quality fit hygro cals for " + receivedMirrorNumber);
                            break;
                        }
                    }
                }
                else
                {
                    List<int> receivedCalList = hygroCalPacket.Fit3PointCalList;

                    if (receivedCalList.Count != 3)
                    {
                        ErrorStatusHandler.ReportError("Invalid hygro cals list received (not correct length)");
                        return;
                    }

                    // Each resistance is checked only when the loaded fit's point is exactly 0,
                    // -45 or -79 degrees. The stored resistance is truncated to int first, so
                    // 12345.9 compares as 12345.
                    if (   currentThermistorCalibration.Fit3PointHolger.TemperatureA == 0 
                        && (int)currentThermistorCalibration.Fit3PointHolger.ResistanceA != receivedCalList[0])
                    {
                        ErrorStatusHandler.ReportError("Received unrecognized calibration values for " + receivedMirrorNumber + " (0 deg res)");
                    }
                    
                    if (   currentThermistorCalibration.Fit3PointHolger.TemperatureB == -45 
                        && (int)currentThermistorCalibration.Fit3PointHolger.ResistanceB != receivedCalList[1])
                    {
                        ErrorStatusHandler.ReportError("Received unrecognized calibration values for " + receivedMirrorNumber + " (-45 deg res)");
                    }
                    
                    if (   currentThermistorCalibration.Fit3PointHolger.TemperatureC == -79 
                        && (int)currentThermistorCalibration.Fit3PointHolger.ResistanceC != receivedCalList[2])
                    {
                        ErrorStatusHandler.ReportError("Received unrecognized calibration values for " + receivedMirrorNumber + " (-79 deg res)");
                    }
                }

                //update live window with new values:
                if (SetStatus != null)
                {
                    SetStatus(StatusIndicator.H2O);
                }
            }
        }        

        /// <summary>
        /// Writes a line of data to the current .DAT file (preFlight or Flight) and stores it in
        /// PacketProcessor's circular buffer (for use in DE#1 file and rolled-back preFlight DAT to flight DAT conversions)
        /// </summary>
        ///<param name="writer">The current .DAT writer for this instance (flight or preFlight)</param>
        private void WriteDatData(StreamWriter writer)
        {
            // Elapsed minutes count from the launch time, or from the start time before flight
            // mode. Example: 90 s gives 1.50000.
            double elapsedDATMinutes = elapsedUTCTime.TotalMinutes;

            double chosenPressure = double.NaN;
            double chosenAltitudeKM = double.NaN;
            
            // These values come straight from the chosen source with no expiry check, unlike
            // GetLatestPressureAndAltitude.
            if (pressureAltitudeDataSource == PressureAltitudeDataSource.radiosonde)
            {
                chosenPressure = ptuxData.Pressure;
                chosenAltitudeKM = ptuxData.Altitude;
            }
            else if (pressureAltitudeDataSource == PressureAltitudeDataSource.gps)
            {
                chosenPressure = gpsData.GPSPressure;
                chosenAltitudeKM = gpsData.Altitude;
            }
            else if (pressureAltitudeDataSource == PressureAltitudeDataSource.intersema)
            {
                chosenPressure = hygroData.Pressure;
                chosenAltitudeKM = hygroData.Altitude;
            }
            
            //write in .DAT format
            string ptuxStr = "";
            if (ptuxData.PacketCalcsInitialized && !ptuxData.PacketDataAlreadyOutput)
            {
                // Altitude is held in metres and written in km, so 12345 m becomes 12.3450.
                ptuxStr = String.Format("{0,10:0.00},{1,10:0.0000},{2,10:0.00},{3,10:0.00},{4,10:0.000},{5,10:0.00},{6,10:0.00},{7,10:0.00}",
                    chosenPressure,
                    chosenAltitudeKM / 1000.0,
                    ptuxData.Temperature,
                    ptuxData.RawTemperature,
                    ptuxData.Theta,
                    ptuxData.Humidity,
                    ptuxData.Frostpoint,
                    ptuxData.InternalTemperature);
            }
            else
            {
                ptuxStr = String.Format("{0,10:0.00},{1,10:0.0000},{2,10:0.00},{3,10:0.00},{4,10:0.000},{5,10:0.00},{6,10:0.00},{7,10:0.00}",
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN);
            }
            
            string ozoneStr = "";
            // Without an ozonesonde or hygrometer, their columns are left out rather than filled
            // with NaN, so the .dat column count depends on the configuration.
            if (ozonesondeAttached) //only bother with the parsing logic above if the ozone is actually attached... just to save on a few seconds on CPU time
            {                
                if (ozoneData.PacketCalcsInitialized && !ozoneData.PacketDataAlreadyOutput)
                {
                    ozoneStr = String.Format(",{0,10:0.000},{1,10:0.0000},{2,10:0.0000},{3,10:0.00},{4,10:0.0},{5,10:0.}",
                    ozoneData.CellCurrent,             //: cell current (nA)
                    ozoneData.OzonePartialPressure,    //ozone partial pressure :  mPa (milliPascals)
                    ozoneData.OzoneMixingRatio,        //: ozone mixing ratio [PPM]          
                    ozoneData.PumpTemperature,         //: ENSCI box temperature                    
                    ozoneData.BatteryVoltage,
                    ozoneData.PumpCurrent
                    );
                }
                else
                {
                    ozoneStr = String.Format(",{0,10:0.000},{1,10:0.0000},{2,10:0.0000},{3,10:0.00},{4,10:0.0},{5,10:0.}",
                    Double.NaN,             //: cell current (nA)
                    Double.NaN,    //ozone partial pressure :  mPa (milliPascals)
                    Double.NaN,        //: ozone mixing ratio [PPM]          
                    Double.NaN,         //: ENSCI box temperature                    
                    Double.NaN,
                    Double.NaN
                    );
                }
            }
            
            //if print hygro data output...
            string hygroStr = "";
            if (hygrometerAttached)
            {
                if (hygroData.PacketCalcsInitialized && !hygroData.PacketDataAlreadyOutput)
                {
                    // Frost coverage and mirror heat are scaled from the 16-bit range: frost
                    // coverage 32768 gives about 2.5000, and mirror heat 65535 gives 100.000.
                    hygroStr = String.Format(",{0,10:0.000},{1,10:0.00},{2,10:0.0},{3,10:0.0000},{4,10:0.000},{5,10:0.000},{6,10:0.00}",
                    hygroData.FrostpointTemperature,
                    hygroData.WaterVaporMixingRatio,
                    hygroData.BatteryVoltage,
                    (((double)hygroData.FilteredFrostCoverage) / 65535.0) * 5.0,
                    (((double)hygroData.MirrorHeat) / 65535.0) * 100.0,
                    hygroData.OpticsBlockTemperature,
                    hygroData.Pressure
                    );
                }
                else
                {
                    hygroStr = String.Format(",{0,10:0.000},{1,10:0.00},{2,10:0.0},{3,10:0.0000},{4,10:0.000},{5,10:0.000},{6,10:0.00}",
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN
                    );
                }
            }
            
            //sensors is the "error" number that is always written as 1 on the client
            string sensorsStr = String.Format(",{0,4:d}", 1);

            string gpsStr = "";
            if (gpsData.PacketCalcsInitialized && !gpsData.PacketDataAlreadyOutput)
            {
                gpsStr = String.Format(",{0,10:0.00000},{1,10:0.00000},{2,10:0.0000},{3,10:0.00},{4,10:0.00}",
                    gpsData.Latitude,        //: latitude (WGS-84 datum)
                    gpsData.Longitude,       //: longitude (WGS-84 datum)
                    gpsData.Altitude / 1000, //: altitude (km)            
                    gpsData.WindSpeed,       //: wind speed (m/s)
                    gpsData.WindDirection    //: wind direction "from" (clockwise from true North)
                    );
            }
            else
            {
                gpsStr = String.Format(",{0,10:0.00000},{1,10:0.00000},{2,10:0.0000},{3,10:0.00},{4,10:0.00}",
                    Double.NaN,       //: latitude (WGS-84 datum)
                    Double.NaN,      //: longitude (WGS-84 datum)
                    Double.NaN, //: altitude (km)            
                    Double.NaN,       //: wind speed (m/s)
                    Double.NaN    //: wind direction "from" (clockwise from true North)
                    );
            }

            //build the full output string line
            string outputStr = ptuxStr + ozoneStr + hygroStr + sensorsStr + gpsStr;

            // The line is buffered without its elapsed-time column so a rollback can restamp it.
            // Each call adds one entry to both lists, and both are trimmed to 35.
            datFileElapsedMinutesList.Add(elapsedDATMinutes); //push new data point onto end (circular buffer)
            datFileLineList.Add(outputStr);

            if (datFileElapsedMinutesList.Count > PacketProcessor.DAT_FILE_BUFFER_SIZE) //if circular buffer is full, rotate-out first point
            {
                datFileElapsedMinutesList.RemoveAt(0);
            }

            if (datFileLineList.Count > PacketProcessor.DAT_FILE_BUFFER_SIZE)
            {
                datFileLineList.RemoveAt(0);
            }

            // Elapsed minutes go first, 10 wide with 5 decimals, ahead of the buffered part.
            String fullDatStr = String.Format("{0,10:0.00000},", elapsedDATMinutes) + outputStr;
            writer.WriteLine(fullDatStr); //output the full line
            writer.Flush();
        }

        /// <summary>
        /// Writes data in comma-separated-values format to the CSV file from the current sensor state
        /// </summary>
        /// <returns>No return value</returns>
        private void WriteCSVData(DateTime dateTime)
        {

            //CSV output for skysonde format:
            //DATE, TIME(UTC), MilSec, sTime, Elapsed Time, Altitude,
            //HYGROMETER(Fp_hygro, MirCoverage, AmbSun, LowSun, MirHeater, Fp, FpAVR, H2O, OpticsTemp, OpticsHeater, 
            //Pressure, PressureTemp, PressureAlt, BatVoltage, TotColLiquid, RelHum),  
            //PTU(Press, Temp, RawTemp, RH, FP, IntTemp, BattVoltage, Theta, PressTemp, HumTemp, AscRate, WVMR, TotColLiquid)  
            //OZONE(PARTIAL P, MIXING RATIO, TotalO3, TotalO3 with extrapolation, CELL CURRENT, PUMP TEMP, PUMP_I, BATTERY)
            //GPS(Latitude, Longitude, Altitude, NumSats, GPSPressure, WindSpeed, WindDirection, AscRate, EastVel, 
            // NorthVel, UpVel, Hours, Minutes, Seconds, FlightAngle, ElevAngle, DepDist)  
            //PREDICTION(PredLat, PredLong, PredTime)   
            
            //General Output
            double seconds = ((double)dateTime.Hour * 60 * 60) + ((double)dateTime.Minute * 60) + (double)dateTime.Second + ((double)dateTime.Millisecond / 1000);
            double elapsedMinutes = elapsedUTCTime.TotalMinutes;
            
            // Seconds since midnight: 13:45:30.250 gives 49530.250. The altitude column is always
            // the PTU(X) altitude in km, whatever the configured source.
            String outputStr = string.Format("{0:d4}-{1:d2}-{2:d2}, {3:d2}:{4:d2}:{5:d2}, {6:d}, {7:0.000}, {8:0.00000}, {9:0.0000}, ", dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond, seconds, elapsedMinutes, ptuxData.Altitude / 1000);
            
            //Hygro Data
            string hygroStr = "";
            if (hygrometerAttached)
            {
                if (hygroData.PacketCalcsInitialized && !hygroData.PacketDataAlreadyOutput)
                {
                    hygroStr = string.Format("{0:0.}, {1:0.}, {2:0.}, {3:0.}, {4:0.}, {5:0.000}, {6:0.}, {7:0.00}, {8:0.000}, {9:0.}, {10:0.00}, {11:0.00}, {12:0.0000}, {13:0.0}, {14:0.000}, {15:0.00}, ", 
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
                        hygroData.Altitude / 1000,
                        hygroData.BatteryVoltage,
                        hygroData.TotalColumnWaterLiquid,
                        hygroData.RelativeHumidity);
                }
                else
                {
                    hygroStr = string.Format("{0:0.}, {1:0.}, {2:0.}, {3:0.}, {4:0.}, {5:0.000}, {6:0.}, {7:0.00}, {8:0.000}, {9:0.}, {10:0.00}, {11:0.00}, {12:0.0000}, {13:0.0}, {14:0.000}, {15:0.00}, ", 
                        Double.NaN,
                        Double.NaN,
                        Double.NaN,
                        Double.NaN,
                        Double.NaN,
                        Double.NaN,
                        Double.NaN,
                        Double.NaN,
                        Double.NaN,
                        Double.NaN,
                        Double.NaN,
                        Double.NaN,
                        Double.NaN,
                        Double.NaN,
                        Double.NaN,
                        Double.NaN);
                }
            }
            
            //PTUX Output
            string ptuxStr = "";
            if (ptuxData.PacketCalcsInitialized && !ptuxData.PacketDataAlreadyOutput)
            {
                ptuxStr = string.Format("{0:0.00}, {1:0.00}, {2:0.00}, {3:0.00}, {4:0.00}, {5:0.00}, {6:0.0}, {7:0.000}, {8:0.00}, {9:0.00}, {10:0.00}, {11:0.00}, {12:0.000}, ", 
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
                    ptuxData.TotalColumnWaterLiquid);
            }
            else
            {
                ptuxStr = string.Format("{0:0.00}, {1:0.00}, {2:0.00}, {3:0.00}, {4:0.00}, {5:0.00}, {6:0.0}, {7:0.000}, {8:0.00}, {9:0.00}, {10:0.00}, {11:0.00}, {12:0.000}, ", 
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN);
            }
            
            //Ozone
            string ozoneStr = "";
            if (ozonesondeAttached) //only bother with the parsing logic above if the ozone is actually attached... just to save on a few seconds on CPU time
            {
                if (ozoneData.PacketCalcsInitialized && !ozoneData.PacketDataAlreadyOutput)
                {
                    ozoneStr = string.Format("{0:0.0000}, {1:0.0000}, {2:0.00}, {3:0.00}, {4:0.000}, {5:0.00}, {6:0.}, {7:0.0}, ", 
                        ozoneData.OzonePartialPressure,     //: ozone partial pressure :  mPa (milliPascals)
                        ozoneData.OzoneMixingRatio,         //: ozone mixing ratio [PPM]
                        ozoneData.TotalColumnOzone,         //: Total column ozone
                        ozoneData.TotalColumnOzoneWithExtrapolation,   //: Total column ozone with Extrapolation 
                        ozoneData.CellCurrent,              //: cell current (nA)
                        ozoneData.PumpTemperature,          //: ENSCI box temperature                    
                        ozoneData.PumpCurrent,              //: pump current (mA)
                        ozoneData.BatteryVoltage);
                }
                else
                {
                    ozoneStr = string.Format("{0:0.0000}, {1:0.0000}, {2:0.00}, {3:0.00}, {4:0.000}, {5:0.00}, {6:0.}, {7:0.0}, ", 
                        Double.NaN,
                        Double.NaN,
                        Double.NaN,
                        Double.NaN,
                        Double.NaN,
                        Double.NaN,
                        Double.NaN,
                        Double.NaN);
                }
            }
            
            //GPS
            string gpsStr = "";
            if (gpsData.PacketCalcsInitialized && !gpsData.PacketDataAlreadyOutput)
            {
                gpsStr = string.Format("{0:0.00000}, {1:0.00000}, {2:0.0000}, {3:d}, {4:0.00}, {5:0.00}, {6:0.00}, {7:0.00}, {8:0.00}, {9:0.00}, {10:0.00}, {11:d2}:{12:d2}:{13:d2}, {14:0.0}, {15:0.0}, {16:0.00}, {17:0.00000}, {18:0.00000}, {19:0.000}", 
                    gpsData.Latitude,
                    gpsData.Longitude,
                    gpsData.Altitude / 1000,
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
                    landingPointPredictor.PredictedLatitude,
                    landingPointPredictor.PredictedLongitude,
                    landingPointPredictor.PredictedTimeToLanding / 60.0);
            }
            else
            {
                gpsStr = string.Format("{0:0.00000}, {1:0.00000}, {2:0.0000}, {3:d}, {4:0.00}, {5:0.00}, {6:0.00}, {7:0.00}, {8:0.00}, {9:0.00}, {10:0.00}, {11:d2}:{12:d2}:{13:d2}, {14:0.0}, {15:0.0}, {16:0.00}, {17:0.00000}, {18:0.00000}, {19:0.000}", 
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN,
                    Double.NaN);
            }
            
            //Hygro Cals
            string hygroCalPacketStr = "";
            if (hygrometerAttached)
            {
                // The 3-point cal columns are written only for a cal packet without a high-quality
                // fit. A high-quality fit, or no cal packet at all, gives NaN.
                if (hygroCalPacket != null && !hygroCalPacket.IsFitHighQuality())
                {                    
                    List<int> intList = hygroCalPacket.Fit3PointCalList;
                    
                    hygroCalPacketStr = string.Format(", {0:d4}, {1:d}, {2:d}, {3:d}",
                        hygroCalPacket.MirrorNumber,
                        intList[0],
                        intList[1],
                        intList[2]);
                }
                else
                {
                    hygroCalPacketStr = string.Format(", {0:0.}, {1:0.}, {2:0.}, {3:0.}", 
                        Double.NaN,
                        Double.NaN,
                        Double.NaN,
                        Double.NaN);
                }
            }

            string pluginStr = "";
            // Plugin segments are appended after every other column, in plugin list order.
            if (PluginLoader.EnabledPluginList.Count > 0)
            {
                RadiosondeFields currentFields = new RadiosondeFields();
                
                if (ptuxData != null)
                {
                    currentFields.Pressure = ptuxData.Pressure;
                    currentFields.Temperature = ptuxData.Temperature;
                    currentFields.Humidity = ptuxData.Humidity;
                    currentFields.DateTimeReceived = ptuxData.DateTimeUTC;
                }
                
                StringBuilder pluginStringBuilder = new StringBuilder();
                foreach (PluginBase plugin in PluginLoader.EnabledPluginList)
                {
                    pluginStringBuilder.Append(plugin.OutputCSVRowSegment(dateTime, currentFields));
                }

                pluginStr = pluginStringBuilder.ToString();
            }

            FileHelper.CSVWriter.WriteLine(outputStr + hygroStr + ptuxStr + ozoneStr + gpsStr + hygroCalPacketStr + pluginStr);
            FileHelper.CSVWriter.Flush();            
        }

        /// <summary>
        /// Switches to flight mode and writes a GE1 file.  also rolls-back the most recent preFlight
        /// data as flight data if linesToRollBack > 0
        /// </summary>        
        private void SwitchToFlightMode(DateTime dateTime, Int32 linesToRollBack)
        {
            // A second call returns before touching any time or file.
            if (inFlightMode)
            {
                return;
            }

            //update launch clock variables for elapsed time
            launchUTCDateTime = dateTime;
            // Elapsed time restarts at zero from this packet; a rollback below overrides both
            // values. The wind calculator created next is anchored at the configured station
            // position.
            elapsedUTCTime = new TimeSpan(0);            
            
            //get the Wind Calculator going..
            windCalculator = new WindCalculator(Properties.Settings.Default.stationLatitude, Properties.Settings.Default.stationLongitude);

            //update main UI
            if (FlightModeEntered != null)
                FlightModeEntered();

            //OUTPUT DE1 FILE
            try
            {
                // FlightModeEntered has already fired while InFlightMode still reads false. The
                // DE1 file gets the launch time as it stands before any rollback moves it. A
                // failure here is reported and the switch continues.
                FileHelper.WriteDe1File(startUTCDateTime, launchUTCDateTime, ozoneData, hygroData, hygroCalPacket, currentThermistorCalibration, ptuxData, reasonForFlightModeSwitch, pumpEfficiency);
            }
            catch(Exception ex)
            {
                ErrorStatusHandler.ReportError("Error outputting de1 file:\n\n"+ex.ToString());
            }

            //Open flight mode .dat file
            Boolean isSkySonde = Properties.Settings.Default.dataSource.Contains("SkySonde Server");
            String destinationDATPath = (Properties.Settings.Default.outputDirectory + Properties.Settings.Default.outputSubdirectory + Properties.Settings.Default.outputFileFltDat);
            // In real-time mode, an existing flight .dat file is appended to without a new header.
            // When reprocessing, the header is written every time.
            if (!File.Exists(destinationDATPath) || !isSkySonde)
            {                
                FileHelper.WriteDatHeader(destinationDATPath, this.startUTCDateTime, this.launchUTCDateTime);
            }
            
            // The pre-flight writer stays open until FinishCleanup.
            fltDatWriter = new StreamWriter(new FileStream(destinationDATPath, FileMode.Append, FileAccess.Write));
            
            //Roll back most recent pre Flight .dat data to the flight .dat file
            if (linesToRollBack > 0 && datFileLineList.Count > 0)
            {
                Int32 writeNewFileFrom = datFileLineList.Count - linesToRollBack;

                if (writeNewFileFrom < 0) // if too many lines are backed up for switchover, write flight data from the start of preFlight data...
                {
                    writeNewFileFrom = 0;
                }

                // WriteDatData always adds to and trims both buffer lists together, so one index
                // refers to one line and its elapsed minutes.
                double earliestElapsedMinutes = datFileElapsedMinutesList[writeNewFileFrom];

                for (Int32 k = writeNewFileFrom; k < datFileLineList.Count; k++)
                {
                    // Rolled-back lines are restamped so the first copied line reads 0.00000 min.
                    // Example: buffered times of 12.0 to 13.5 min become 0.0 to 1.5 min in the
                    // flight file.
                    double newTime = datFileElapsedMinutesList[k] - earliestElapsedMinutes;

                    fltDatWriter.WriteLine(String.Format("{0,10:0.00000}," + datFileLineList[k], newTime));
                    fltDatWriter.Flush();
                }

                // Elapsed time and launch time move back together, so the next flight line
                // continues from the last rolled-back time instead of restarting at zero. Example:
                // with a 1.5 min span, the launch time moves 1.5 min earlier.
                elapsedUTCTime = TimeSpan.FromMinutes(datFileElapsedMinutesList[datFileElapsedMinutesList.Count - 1] - earliestElapsedMinutes);
                launchUTCDateTime = launchUTCDateTime.Subtract(elapsedUTCTime);
            }

            // Set last, so rolled-back lines and the DE1 file are produced while still in the
            // pre-flight state.
            inFlightMode = true;

            if (SetTitle != null)
                SetTitle(GetWindowTitle(true));
        }
        
        /// <summary>
        /// The flight name is inserted only when showFlightNumber is true; otherwise the format has
        /// no placeholder for it.
        /// </summary>
        private String GetWindowTitle(Boolean showFlightNumber)
        {
            return String.Format("SkySonde Client " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + (showFlightNumber ? " - {0} " : "") + (this.inFlightMode ? "Flight Mode" : "") + " (" + (this.inAscent ? "Ascent" : "Descent") + ")", Properties.Settings.Default.balloonProFlightName);
        }

        public void StartCleanup()
        {
            // Only requests cancellation; the worker stops at its next check of
            // CancellationPending.
            backgroundWorker.CancelAsync();            
        }

        /// <summary>
        /// Writes the final DE1 file, closes all output files, finishes the KML file
        /// and copies the RAW file to the output directory if it is not there yet
        /// </summary>        
        public void FinishCleanup()
        {
            //If a DE1 file exists for this flight, load it, and update it with the most recent values
            if (ptuxData.PacketCalcsInitialized && gpsData.PacketCalcsInitialized) //if we saw a PTU and GPS...
            {
                //...write to that file
                try
                {
                    // Rewritten only if both PTU(X) and GPS calcs ran; otherwise the earlier DE1
                    // file remains.
                    FileHelper.WriteDe1File(startUTCDateTime, launchUTCDateTime, ozoneData, hygroData, hygroCalPacket, currentThermistorCalibration, ptuxData, reasonForFlightModeSwitch, pumpEfficiency); //overwrite the .de1 file with the most recent data
                }
                catch(Exception ex)
                {
                    ErrorStatusHandler.ReportError("Error outputting de1 file:\n\n"+ex.ToString()); 
                }
            }

            //close all file writers
            if (FileHelper.CSVWriter != null)
                FileHelper.CSVWriter.Close();
            
            if (preDatWriter != null)
                preDatWriter.Close();
            
            if (fltDatWriter != null)
                fltDatWriter.Close();

            if (rawWriter != null)
                rawWriter.Close();

            if (kmlWriter != null)
            {
                // A final point is added without the interval check, so the track ends at the last
                // good fix.
                if (gpsData.PacketDataInitialized && gpsData.GoodGPSFix())
                {
                    //Write one more KML entry to match the end of the data
                    kmlWriter.WriteString(String.Format("{0:0.00000000}," + "{1:0.00000000}," + "{2}\n", gpsData.Longitude, gpsData.Latitude, gpsData.Altitude));                                        
                }

                //close the placemarks:
                kmlWriter.WriteEndElement();
                // These end calls close the three elements still open around the track, so the
                // placemarks below are written outside it.
                kmlWriter.WriteEndElement();
                kmlWriter.WriteEndElement();

                //Add the turnaround and landing point placemarks
                kmlWriter.WriteStartElement("Placemark");

                //name
                kmlWriter.WriteStartElement("name");
                kmlWriter.WriteString("Turnaround Point");
                kmlWriter.WriteEndElement();

                //description
                kmlWriter.WriteStartElement("description");
                kmlWriter.WriteString("The point where the balloon started its descent");
                kmlWriter.WriteEndElement();

                //point
                kmlWriter.WriteStartElement("Point");

                //altitudeMode
                kmlWriter.WriteStartElement("altitudeMode");
                kmlWriter.WriteString("absolute");
                kmlWriter.WriteEndElement();

                kmlWriter.WriteStartElement("coordinates");
                // If no descent was detected, the turn fields still hold Double.MinValue and are
                // written as they are.
                kmlWriter.WriteString(String.Format("{0:0.000000}, {1:0.000000}, {2:0.0000}", turnLongitude, turnLatitude, turnAltitude));
                kmlWriter.WriteEndElement();

                kmlWriter.WriteEndElement();
                kmlWriter.WriteEndElement();

                kmlWriter.WriteStartElement("Placemark");

                //name
                kmlWriter.WriteStartElement("name");
                kmlWriter.WriteString("Landing Point");
                kmlWriter.WriteEndElement();

                //description
                kmlWriter.WriteStartElement("description");
                kmlWriter.WriteString("The landing location of the balloon");
                kmlWriter.WriteEndElement();

                //point
                kmlWriter.WriteStartElement("Point");

                //altitudeMode
                kmlWriter.WriteStartElement("altitudeMode");
                kmlWriter.WriteString("absolute");
                kmlWriter.WriteEndElement();

                kmlWriter.WriteStartElement("coordinates");
                // The landing placemark uses the configured landing altitude.
                kmlWriter.WriteString(String.Format("{0:0.000000}, {1:0.000000}, {2:0.0000}", landingPointPredictor.PredictedLongitude, landingPointPredictor.PredictedLatitude, Properties.Settings.Default.stationLandingAltitude));
                kmlWriter.WriteEndElement();

                kmlWriter.WriteEndElement();
                kmlWriter.WriteEndElement();

                //end the document and kml
                kmlWriter.WriteEndElement();
                kmlWriter.WriteEndElement();

                //close kml writer
                kmlWriter.Close();
            }

            //Copy RAW file to the output directory          
            if (!File.Exists(Properties.Settings.Default.outputDirectory + Properties.Settings.Default.outputSubdirectory + Properties.Settings.Default.outputFileRAW))
            {
                //check if the original file exists... if so copy it 
                if (!File.Exists(Properties.Settings.Default.reprocessingRAWFileName))
                {
                    // Thrown only when the output RAW file and the reprocessing file are both
                    // absent, after all writers above are closed.
                    throw new Exception("Missing original RAW reprocessing file to copy to output directory");
                }
                else
                {
                    File.Copy(Properties.Settings.Default.reprocessingRAWFileName, Properties.Settings.Default.outputDirectory + Properties.Settings.Default.outputSubdirectory + Properties.Settings.Default.outputFileRAW);
                }
            }
        }

        public void ForceFlightMode()
        {
            try
            {
                DateTime dateTime = DateTime.UtcNow;
                // Launch time comes from the system clock, even while reprocessing, and no lines
                // are rolled back.
                reasonForFlightModeSwitch = "forced from menu at " + dateTime.ToLongTimeString();

                SwitchToFlightMode(dateTime, 0);
            }
            catch(Exception exception)
            {
                ErrorStatusHandler.ReportError("Error forcing flight mode: " + exception.Message);
            }
        }
    }
}
