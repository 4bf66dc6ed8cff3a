/*
 * Writes the flight output files: a CSV data file with a metadata block and a column header sized
 * to the attached instruments, a KML trajectory, a fixed-width preliminary data file, a flight
 * description file, a raw packet log and a saved copy of the program settings. Output paths are
 * built by joining the configured output directory, subdirectory and file name. The ozonesonde and
 * hygrometer flags and the enabled plugins decide which lines and columns appear. The CSV writer
 * and the last calibration and settings objects live in static fields, so SetupCSVFile and
 * WriteRawconfigFile must run before ReoutputCSVMetadataAndRawconfig rebuilds the CSV header
 * around rows already written. The KML setup leaves the ascent coordinates element open,
 * SwitchToDescentKML swaps it for a descent one, and the caller closes the remaining elements.
 */
using System;
using System.IO;
using System.Xml;
using SkySonde_Client.Packets;
using System.Linq;
using System.Collections.Generic;
using SkySonde_Client.PumpEfficiency;

namespace SkySonde_Client
{
    /// <summary>
    /// Every member is static, so the CSV writer and the cached calibration and settings are shared
    /// by all callers in the process.
    /// </summary>
    public class FileHelper
    {
        /// <summary>
        /// Copied from the invariant culture with user overrides disabled, so decimal points and
        /// digit formats don't follow the machine's regional settings; FileHelperSetup replaces its
        /// number format.
        /// </summary>
        public static System.Globalization.CultureInfo InvariantCultureInfo = new System.Globalization.CultureInfo( // set to invariant culture to prevent problems during output
            System.Globalization.CultureInfo.InvariantCulture.LCID, false);

        /// <summary>
        /// Value to print to output files for a standard error
        /// </summary>
        public const int STANDARD_ERROR_VALUE = -99999;
        /// <summary>
        /// Null until SetupCSVFile has run. It is replaced on each SetupCSVFile call and closed by
        /// ReoutputCSVMetadataAndRawconfig before the file is rebuilt.
        /// </summary>
        public static StreamWriter CSVWriter { get; private set; }
        /// <summary>
        /// The calibration last passed to SetupCSVFile, kept so the metadata header can be
        /// regenerated with the same hygrometer details.
        /// </summary>
        private static ThermistorCalibrations.Calibration currentHygrometerCalibration = null;
        /// <summary>
        /// The settings last passed to WriteRawconfigFile; ReoutputCSVMetadataAndRawconfig refuses
        /// to run while this is still null.
        /// </summary>
        private static ProgramSettings currentProgramSettings = null;

        /// <summary>
        /// Call this before InvariantCultureInfo is used for output, because only then does NaN get
        /// the error symbol.
        /// </summary>
        public static void FileHelperSetup()
        {
            System.Globalization.NumberFormatInfo numberFormatInfo =
                new System.Globalization.NumberFormatInfo();
            // NaN gets the absolute value of the error code, so double.NaN formatted with
            // InvariantCultureInfo prints "99999" rather than "NaN". The other settings come from
            // a fresh NumberFormatInfo, which is culture-independent.
            numberFormatInfo.NaNSymbol = Math.Abs(FileHelper.STANDARD_ERROR_VALUE).ToString();
            FileHelper.InvariantCultureInfo.NumberFormat = numberFormatInfo;
        }

        /// <summary>
        /// We hit the float at the top of our trajectory.  Close the ascent line
        /// and open the descent one.
        /// </summary>
        public static void SwitchToDescentKML(
            XmlTextWriter kmlWriter,
            double latitude,
            double longitude,
            double altitude)
        {
            // Expects the writer to sit inside the ascent coordinates element left open by
            // SetupOutputFiles. These three calls close coordinates, LineString and the ascent
            // Placemark in that order, so a second call would close the wrong elements.
            kmlWriter.WriteEndElement(); //end coord
            kmlWriter.WriteEndElement(); //end linestring
            kmlWriter.WriteEndElement(); // end ascent placemark
            // The descent Placemark matches the ascent one except for its name and its style
            // reference, which points at the DescentStyle defined in the document header.
            kmlWriter.WriteStartElement("Placemark");
            kmlWriter.WriteStartElement("name");
            kmlWriter.WriteString("Balloon Trajectory Descent");
            kmlWriter.WriteEndElement();
            kmlWriter.WriteStartElement("styleUrl");
            kmlWriter.WriteString("#DescentStyle");
            kmlWriter.WriteEndElement();
            kmlWriter.WriteStartElement("LineString");
            kmlWriter.WriteStartElement("extrude");
            kmlWriter.WriteString("1"); // make vertical white column extruding the balloon track
            kmlWriter.WriteEndElement();
            kmlWriter.WriteStartElement("tessellate");
            kmlWriter.WriteString("1");
            kmlWriter.WriteEndElement();
            kmlWriter.WriteStartElement("altitudeMode");
            kmlWriter.WriteString("absolute");
            kmlWriter.WriteEndElement();
            kmlWriter.WriteStartElement("coordinates");
            // The switching position is written first, so the descent line starts where the ascent
            // ended. KML expects longitude before latitude, which sets the argument order. The
            // coordinates element stays open for further points.
            kmlWriter.WriteString(
                string.Format(
                    "{0:0.00000000},{1:0.00000000},{2}\n",
                    longitude,
                    latitude,
                    altitude));
            // Pushes the new Placemark text to the file while its elements stay open.
            kmlWriter.Flush();
            kmlWriter.Flush();
        }

        /**
        \brief Setup for saving raw packets in a separate file

        \return None
        */
        public static void SetupRAWFiles(out StreamWriter rawWriter, ProgramSettings programSettings)
        {
            // Raw packets are logged only when the data source setting contains the server marker
            // text. Otherwise the out writer is null, and callers must check it before writing.
            bool fromServer = Properties.Settings.Default.dataSource.Contains("SkySonde Server");
            string outputRAWFileNameWithPath =
                Properties.Settings.Default.outputDirectory +
                Properties.Settings.Default.outputSubdirectory +
                Properties.Settings.Default.outputFileRAW;
            if (fromServer)
            {
                // Append mode keeps packets from earlier sessions in the same raw file instead of
                // truncating it.
                rawWriter = new StreamWriter(new FileStream(outputRAWFileNameWithPath, FileMode.Append, FileAccess.Write));
            }
            else
            {
                rawWriter = null;
            }
            // The settings file is written in both cases, which also caches programSettings for a
            // later metadata re-output.
            WriteRawconfigFile(programSettings);
        }

        /// <summary>
        /// Saves programSettings to the configured raw-config path. When a raw file is being
        /// reprocessed, it also refreshes the config file that sits beside that raw file.
        /// </summary>
        public static void WriteRawconfigFile(ProgramSettings programSettings)
        {
            // Cached before saving, so ReoutputCSVMetadataAndRawconfig can rewrite the config
            // later without being handed the settings again.
            FileHelper.currentProgramSettings = programSettings;
            string outputRawconfigFileNameWithPath =
                Properties.Settings.Default.outputDirectory +
                Properties.Settings.Default.outputSubdirectory +
                Properties.Settings.Default.outputFileRawConfig;
            programSettings.SaveProgramSettings(outputRawconfigFileNameWithPath);
            // The companion name is the reprocessing raw file name with "config" appended, e.g.
            // "flight.raw" gives "flight.rawconfig".
            string reprocessingRAWFileName = Properties.Settings.Default.reprocessingRAWFileName + "config";
            // Copies only when a reprocessing file is configured, its config companion already
            // exists, and that companion is not the file just saved. The copy overwrites the
            // companion.
            if (Properties.Settings.Default.reprocessingRAWFileName.Trim() != "" &&
                File.Exists(reprocessingRAWFileName) &&
                reprocessingRAWFileName != outputRawconfigFileNameWithPath)
            {
                File.Copy(outputRawconfigFileNameWithPath, reprocessingRAWFileName, true);
            }
        }


        /// <summary>
        /// Rebuilds the CSV file with a freshly generated metadata header, keeps all data rows
        /// already written, then re-saves the raw config. SetupCSVFile and WriteRawconfigFile must
        /// have run first.
        /// </summary>
        public static void ReoutputCSVMetadataAndRawconfig()
        {
            // Only WriteRawconfigFile sets currentProgramSettings, so this stops a re-output that
            // comes before the first settings save.
            if (currentProgramSettings == null) { throw new Exception("invalid program settings object for metadata re-output"); }
            // Closing, reading back and rewriting the file all happen under one lock on the writer
            // object that is current at entry.
            lock (CSVWriter)
            {
                // Closing first flushes buffered rows into the file before it is read back, and
                // frees the file to be recreated with FileMode.Create below.
                CSVWriter.Close();
                string outputCSVFileNameWithPath =
                    Properties.Settings.Default.outputDirectory +
                    Properties.Settings.Default.outputSubdirectory +
                    Properties.Settings.Default.outputFileCSV;
                // Without an existing file there are no rows to carry over, so this is treated as
                // an error.
                if (!File.Exists(outputCSVFileNameWithPath)) { throw new Exception("No existing CSV file to modify metadata"); }
                using StreamReader reader = new StreamReader(new FileStream(outputCSVFileNameWithPath, FileMode.Open, FileAccess.Read));// stream to read existing CSV
                string ln = reader.ReadLine();
                // Metadata lines are skipped until the column header row, recognised by the "date
                // [" prefix that SetupCSVFile writes. That header row is dropped too, because
                // SetupCSVFile writes a new one. A file without such a row throws below.
                while(!ln.StartsWith("date [")) // skip all the lines before the CSV data headers
                {
                    if(reader.EndOfStream) { throw new Exception("Could not find first data row in CSV file for caching before modifying metadata"); }
                    ln = reader.ReadLine();
                }
                // cache the remainder of the CSV file so we can reoutput it (with new metadata) below
                List<string> csvDataLinesCache = new List<string>();
                // Everything after the header row is held in memory at once until it is written
                // back.
                while (!reader.EndOfStream)
                {
                    // Rows are trimmed and blank ones dropped, so the rewritten file holds only
                    // non-empty data lines.
                    string tmp = reader.ReadLine().Trim();
                    if(tmp.Length > 0) { csvDataLinesCache.Add(tmp); }
                }
                // The reader is closed before SetupCSVFile recreates the same file for writing.
                reader.Close();
                // output new CSV header
                SetupCSVFile(FileHelper.currentHygrometerCalibration, false);
                // go through and output the data lines
                foreach (string line in csvDataLinesCache)
                {
                    CSVWriter.WriteLine(line);
                }
                // Flushes so the rebuilt file is complete on disk before the lock is released.
                CSVWriter.Flush();
            }// end of lock
            // Runs outside the lock. It re-saves the cached settings and refreshes any
            // reprocessing config companion.
            WriteRawconfigFile(currentProgramSettings);
        }

        /// <summary>
        /// Set up the CSV data file to have the CSV metadata header with >append< == false,
        /// or to open an existing CSV file and have data appended to it with >append< == true.
        /// </summary>
        /// <param name="append">Whether to append to an existing CSV file.</param>
        public static void SetupCSVFile(ThermistorCalibrations.Calibration hygrometerCalibration, bool append)
        {
            // Stored so a later re-output uses the same calibration. It is read here only when the
            // hygrometer is attached, so otherwise the argument is not used.
            FileHelper.currentHygrometerCalibration = hygrometerCalibration;
            string outputCSVFileNameWithPath =
                Properties.Settings.Default.outputDirectory +
                Properties.Settings.Default.outputSubdirectory +
                Properties.Settings.Default.outputFileCSV;
            // With append false the whole file is rebuilt (metadata block plus column header).
            // With append true the file is only reopened, on the assumption that a header already
            // exists.
            if (!append)
            { // if not appending, recreate the file and output the metadata header
                // FileMode.Create truncates any existing file, which is what lets
                // ReoutputCSVMetadataAndRawconfig rewrite the header in place.
                CSVWriter = new StreamWriter(new FileStream(outputCSVFileNameWithPath, FileMode.Create, FileAccess.Write));
                // output ALMEDOR metadata header
                CSVWriter.WriteLine("DALMELIA/ALMEDOR balloon flight data file\n");
                // The version comes from the running assembly, so the header records the client
                // build that produced the file.
                CSVWriter.WriteLine("SkySonde Client Version:, " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
                CSVWriter.WriteLine("Balloon Flight Name:, " + Properties.Settings.Default.balloonProFlightName);
                // The instrument list always starts with the radiosonde; the empty WriteLine after
                // the optional entries ends the line.
                CSVWriter.Write("Attached Instruments:, Radiosonde");
                if (Properties.Settings.Default.ozonesondeAttached) { CSVWriter.Write(", EN-SCI ECC Ozonesonde"); }
                if (Properties.Settings.Default.hygrometerAttached) { CSVWriter.Write(", DALMELIA Frostpoint Hygrometer"); }
                CSVWriter.WriteLine("");
                CSVWriter.WriteLine("Station Name:, " + Properties.Settings.Default.stationName);
                CSVWriter.WriteLine(string.Format("Station Latitude:, {0:0.00000}", Properties.Settings.Default.stationLatitude));
                CSVWriter.WriteLine(string.Format("Station Longitude:, {0:0.00000}", Properties.Settings.Default.stationLongitude));
                CSVWriter.WriteLine(string.Format("Station Altitude:, {0:0.00} [m]", Properties.Settings.Default.stationAltitude));
                CSVWriter.WriteLine(string.Format("Station Pressure:, {0:0.00} [mb]", Properties.Settings.Default.stationPressure));
                CSVWriter.WriteLine(string.Format("Station Temperature:, {0:0.000} [deg C]", Properties.Settings.Default.stationTemperature));
                CSVWriter.WriteLine(string.Format("Station Humidity:, {0:0.000} [% RH]", Properties.Settings.Default.stationHumidity));
                CSVWriter.WriteLine("Radiosonde Serial Number / ID:, " + Properties.Settings.Default.iMetSerialNumber);
                // Ozone lines appear only when the ozonesonde flag is set, matching the ozone
                // columns added to the header further down.
                if (Properties.Settings.Default.ozonesondeAttached)
                {
                    CSVWriter.WriteLine("Ozonesonde Serial #:, " + Properties.Settings.Default.ozoneSerialNumber);
                    CSVWriter.WriteLine(string.Format("Ozonesonde Cell Background:, {0:0.0000} [uA]", Properties.Settings.Default.ozoneCellBackground));
                    CSVWriter.WriteLine(string.Format("Ozonesonde Pump Flow Rate:, {0:0.0000} [sec / 100 ml]", Properties.Settings.Default.ozonePumpFlowrate));
                    CSVWriter.WriteLine(string.Format("Ozonesonde Flow Rate RH Correction:, {0:0.000} [%]", Properties.Settings.Default.ozoneRHFlowrateCorrection));
                    CSVWriter.WriteLine(string.Format("Ozonesonde Lab Temperature:, {0:0.000} [deg C]", Properties.Settings.Default.ozoneLabTemperature));
                    CSVWriter.WriteLine(string.Format("Ozonesonde Lab Humidity:, {0:0.000} [% RH]", Properties.Settings.Default.ozoneLabHumidity));
                    CSVWriter.WriteLine("Ozonesonde Solution:, " + Properties.Settings.Default.ozoneSolution);
                }
                if (Properties.Settings.Default.hygrometerAttached)
                {
                    // The calibration must belong to the configured mirror thermistor; a mismatch
                    // throws before any calibration details are written.
                    if(hygrometerCalibration.ThermistorNumber != Properties.Settings.Default.hygroMirrorNumber) { throw new Exception("hygrometer calibration mirror number mismatch"); }
                    CSVWriter.WriteLine("Hygrometer Mirror Thermistor #:, " + Properties.Settings.Default.hygroMirrorNumber);
                    // The correction is reported as applied when there is no high-quality fit.
                    // Otherwise the fit's point count is shown, e.g. a 5-point fit gives "Unneeded
                    // (5-point fit, no extrapolation)".
                    if (hygrometerCalibration.FitHighQuality == null)
                    {
                        CSVWriter.WriteLine("Low Temperature Correction Applied to Hygrometer FPT:, Yes");
                    }else
                    {
                        CSVWriter.WriteLine("Low Temperature Correction Applied to Hygrometer FPT:, Unneeded (" + hygrometerCalibration.FitHighQuality.Temperatures.Count() + "-point fit, no extrapolation)");
                    }
                }
                // The data source and solar correction lines are written whatever instruments are
                // attached.
                CSVWriter.WriteLine("Pressure/Altitude Source:, " + Properties.Settings.Default.pressureAltitudeDataSource);
                CSVWriter.WriteLine("Solar Radiation Correction:, " + (Properties.Settings.Default.applySolarRadiationCorrection ? "Yes" : "No"));
                // Each enabled plugin adds its own metadata lines, trimmed so that surrounding
                // blank lines don't split the block.
                foreach (PluginReference.PluginBase plugin in PluginLoader.EnabledPluginList)
                {
                    CSVWriter.WriteLine(plugin.OutputCSVMetadataLines().Trim());
                }
                CSVWriter.WriteLine("");

                // Data rows must follow this column order: time and altitude, optional hygrometer
                // block, radiosonde block, optional ozone block, GPS block, optional calibration
                // columns, then plugin segments. The "date [" prefix is what
                // ReoutputCSVMetadataAndRawconfig searches for, so this text must stay first in
                // the header row.
                CSVWriter.Write("date [y-m-d GMT], time [h:m:s GMT], milliseconds, seconds since midnight [GMT], elapsed minutes, altitude (from iMet PTU) [km], ");
                if (Properties.Settings.Default.hygrometerAttached)
                {
                    CSVWriter.Write("frost coverage [ADC], filtered frost coverage [ADC], ambient sunlight [ADC], low sun [ADC], mirror heat [PWM], frostpoint temperature [deg C], average frostpoint temperature (AVR calculated) [deg C], water vapor mixing ratio [ppmv], optics block temperature [deg C], optics block heat [ADC], pressure (measured on hygrometer) [mb], pressure sensor temperature [deg C], altitude (calculated from hygrometer pressure) [km], hygrometer battery voltage [V], total column water [mm], hygrometer humidity [RH %], ");
                }
                CSVWriter.Write("iMet pressure [mb], iMet air temperature (corrected) [deg C], iMet air temperature (raw) [deg C], iMet humidity [RH %], iMet frostpoint [deg C], iMet internal temperature [deg C], iMet battery voltage [V], iMet theta [K], iMet temperature (of pressure sensor) [deg C], iMet temperature (of humidity sensor) [deg C], iMet ascent rate [m/s], iMet water vapor mixing ratio [ppmv], iMet total column water [mm], ");
                if (Properties.Settings.Default.ozonesondeAttached)
                {
                    CSVWriter.Write("O3 partial pressure [mPa], O3 mixing ratio [ppmv], total column ozone [DU], total column ozone with extrapolation [DU], O3 cell current [uA], O3 pump temperature [deg C], O3 pump current [mA], O3 battery voltage [V], ");
                }
                CSVWriter.Write("GPS latitude, GPS longitude, GPS altitude [km], GPS num satellites, GPS pressure [mb], GPS wind speed [m/s], GPS wind direction [deg], GPS ascent rate [m/s], GPS(X) east velocity [m/s], GPS(X) north velocity [m/s], GPS(X) up velocity [m/s], GPS time [h:m:s GMT], GPS heading from launch [deg], GPS elevation angle from launch [deg], GPS distance from launch [km], predicted landing latitude, predicted landing longitude, predicted time to landing [min]");
                // The GPS segment has no trailing separator, so the calibration columns bring
                // their own leading comma.
                if (Properties.Settings.Default.hygrometerAttached)
                {
                    CSVWriter.Write(", mirror number, cal 0 deg C, cal -45 deg C, cal -79 deg C");
                }
                foreach (var plugin in PluginLoader.EnabledPluginList)
                {
                    // Each segment is written right after the previous text with no separator
                    // added here. Trim removes only whitespace, so each segment must supply its
                    // own leading comma.
                    CSVWriter.Write(plugin.OutputCSVHeaderSegment().Trim());
                }
                CSVWriter.WriteLine();
                // Flushes so the header reaches the file before any data row is written.
                CSVWriter.Flush();
            }
            else
            { // if appending, open the existing CSV file for appended output
                // Reopens without writing a header. If the file does not exist, FileMode.Append
                // creates an empty one.
                CSVWriter = new StreamWriter(new FileStream(
                    outputCSVFileNameWithPath, FileMode.Append, FileAccess.Write));
            }
        }

        /// <summary>
        /// Do the initial setup for the KML and preliminary dat output files.
        /// </summary>
        public static void SetupOutputFiles(
            out XmlTextWriter kmlWriter,
            out StreamWriter preDatWriter,
            DateTime startUTCDateTime,
            DateTime launchUTCDateTime, ProgramSettings programSettings)
        {
            // Opens the KML trajectory and the preliminary data file. Both writers are returned
            // open for the caller to write to and close.
            string outputPreDatFileNameWithPath =
                Properties.Settings.Default.outputDirectory +
                Properties.Settings.Default.outputSubdirectory +
                Properties.Settings.Default.outputFilePreDat;
            // Uses the same server check as SetupRAWFiles. It decides below whether an existing
            // preliminary file is continued or restarted.
            bool fromServer = Properties.Settings.Default.dataSource.Contains("SkySonde Server");

            //***KML setup***//
            string outputKMLFileNameWithPath =
                Properties.Settings.Default.outputDirectory +
                Properties.Settings.Default.outputSubdirectory +
                Properties.Settings.Default.outputFileKML;
            // XmlTextWriter given a file name creates or overwrites the KML file, so each call
            // starts a new trajectory.
            kmlWriter = new XmlTextWriter(outputKMLFileNameWithPath, System.Text.Encoding.UTF8);
            kmlWriter.Formatting = Formatting.Indented;
            kmlWriter.WriteStartDocument();
            kmlWriter.WriteStartElement("kml");
            kmlWriter.WriteAttributeString("xmlns", "http://www.opengis.net/kml/2.2");
            kmlWriter.WriteStartElement("Document");
            kmlWriter.WriteElementString("name", "Balloon Trajectory for " + Properties.Settings.Default.balloonProFlightName);
            kmlWriter.WriteElementString("description", "This is the DALMELIA weather balloon trajectory for flight " + Properties.Settings.Default.balloonProFlightName);
            // Two named styles are defined up front so the ascent and descent placemarks can refer
            // to them as "#AscentStyle" and "#DescentStyle".
            kmlWriter.WriteStartElement("Style");
            kmlWriter.WriteAttributeString("id", "AscentStyle");
            kmlWriter.WriteStartElement("LineStyle");
            kmlWriter.WriteElementString("color", "7F0066FF");
            kmlWriter.WriteElementString("width", "4");
            kmlWriter.WriteEndElement();
            kmlWriter.WriteStartElement("PolyStyle");
            kmlWriter.WriteElementString("color", "3F0066FF");
            kmlWriter.WriteEndElement();
            kmlWriter.WriteEndElement();
            kmlWriter.WriteStartElement("Style");
            kmlWriter.WriteAttributeString("id", "DescentStyle");
            kmlWriter.WriteStartElement("LineStyle");
            kmlWriter.WriteElementString("color", "7FCC00CC");
            kmlWriter.WriteElementString("width", "4");
            kmlWriter.WriteEndElement();
            kmlWriter.WriteStartElement("PolyStyle");
            kmlWriter.WriteElementString("color", "3FCC00CC");
            kmlWriter.WriteEndElement();
            kmlWriter.WriteEndElement();
            // The first Placemark marks the launch station as a single point.
            kmlWriter.WriteStartElement("Placemark");
            kmlWriter.WriteStartElement("name");
            kmlWriter.WriteString("Launch Site/Station " + Properties.Settings.Default.stationNameAbbreviation.Trim().ToUpper());
            kmlWriter.WriteEndElement();
            kmlWriter.WriteStartElement("description");
            kmlWriter.WriteString("The location of the balloon launching site/station");
            kmlWriter.WriteEndElement();
            kmlWriter.WriteStartElement("Point");
            kmlWriter.WriteStartElement("altitudeMode");
            kmlWriter.WriteString("absolute");
            kmlWriter.WriteEndElement();
            kmlWriter.WriteStartElement("coordinates");
            // KML coordinate order is longitude, latitude, altitude, so the station settings are
            // passed in that order.
            kmlWriter.WriteString(string.Format("{0:0.000000}, {1:0.000000}, {2:0.0000}", Properties.Settings.Default.stationLongitude,
                Properties.Settings.Default.stationLatitude, Properties.Settings.Default.stationAltitude));
            kmlWriter.WriteEndElement();
            kmlWriter.WriteEndElement();
            kmlWriter.WriteEndElement();
            // The ascent Placemark is left open: nothing after the coordinates start tag is
            // closed, so later coordinate text lands inside it until SwitchToDescentKML closes it.
            kmlWriter.WriteStartElement("Placemark");
            kmlWriter.WriteStartElement("name");
            kmlWriter.WriteString("Balloon Trajectory Ascent");
            kmlWriter.WriteEndElement();
            kmlWriter.WriteStartElement("styleUrl");
            kmlWriter.WriteString("#AscentStyle");
            kmlWriter.WriteEndElement();
            kmlWriter.WriteStartElement("LineString");
            kmlWriter.WriteStartElement("extrude");
            kmlWriter.WriteString("1"); // make vertical white column extruding the balloon track
            kmlWriter.WriteEndElement();
            kmlWriter.WriteStartElement("tessellate");
            kmlWriter.WriteString("1");
            kmlWriter.WriteEndElement();
            kmlWriter.WriteStartElement("altitudeMode");
            kmlWriter.WriteString("absolute");
            kmlWriter.WriteEndElement();
            // The coordinates start tag is the last thing written, so later points are appended as
            // text inside it.
            kmlWriter.WriteStartElement("coordinates");
            // Writes everything so far to the file and leaves the open elements to be closed
            // later.
            kmlWriter.Flush();

            //***PreDat file setup***//
            if(!File.Exists(outputPreDatFileNameWithPath) || !fromServer)
            {
                // A new header, which truncates the file, is written unless the data comes from
                // the server and the file already exists. In that case new rows follow the
                // existing header.
                WriteDatHeader(outputPreDatFileNameWithPath, startUTCDateTime, launchUTCDateTime);
            }
            // Opened for append after the header writer has closed, so rows land after the header.
            preDatWriter = new StreamWriter(new FileStream(
                outputPreDatFileNameWithPath, FileMode.Append, FileAccess.Write));
        }

        /// <summary>
        /// Writes the fixed header of the preliminary data file. Data rows are appended later
        /// through the writer from SetupOutputFiles.
        /// </summary>
        public static void WriteDatHeader(string fileNameWithPath, DateTime startUTCDateTime, DateTime launchUTCDateTime)
        {
            bool haveO3 = Properties.Settings.Default.ozonesondeAttached;
            bool haveH2O = Properties.Settings.Default.hygrometerAttached;
            // FileMode.Create empties any existing file, so calling this discards rows already
            // appended.
            StreamWriter datFileWriter = new StreamWriter(new FileStream(
                fileNameWithPath, FileMode.Create, FileAccess.Write));
            // The first line gives the start time (day-month-year, then time in GMT) and the
            // client version.
            datFileWriter.WriteLine(
                string.Format("Extended DALMELIA/ALMEDOR preliminary data {0:d2}-{1:d2}-{2:d4} {3:d2}:{4:d2}:{5:d2} [GMT], SkySonde Client version {6}",
                    startUTCDateTime.Day,
                    startUTCDateTime.Month,
                    startUTCDateTime.Year,
                    startUTCDateTime.Hour,
                    startUTCDateTime.Minute,
                    startUTCDateTime.Second,
                    System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString()));
            datFileWriter.WriteLine("Software written by Pat Doe and Lee Roe, DALMELIA");
            // The count of 19 matches the lines this method writes: ten descriptive lines, two
            // blank lines, three notice lines, two more blank lines, then the column-name and unit
            // rows.
            datFileWriter.WriteLine("               Header lines = 19");
            // The counts follow the header rows below: 9 base columns plus the flag and 5 GPS
            // columns make 15. Ozone adds 6 (21), the hygrometer adds 7 (22), and both together
            // give 28.
            if (haveH2O & haveO3)
                datFileWriter.WriteLine("               Data columns = 28");
            else if (haveO3 == true)
                datFileWriter.WriteLine("               Data columns = 21");
            else if (haveH2O == true)
                datFileWriter.WriteLine("               Data columns = 22");
            else
                datFileWriter.WriteLine("               Data columns = 15");
            datFileWriter.WriteLine("              Flight number = " + Properties.Settings.Default.balloonProFlightName);
            datFileWriter.WriteLine(string.Format(
                "                 Date [GMT] = {0:d2}-{1:d2}-{2:d2}",
                launchUTCDateTime.Day,
                launchUTCDateTime.Month,
                launchUTCDateTime.Year));
            datFileWriter.WriteLine(string.Format(
                "                 Time [GMT] = {0:d2}:{1:d2}:{2:d2}",
                launchUTCDateTime.Hour,
                launchUTCDateTime.Minute,
                launchUTCDateTime.Second));

            // The instrument type is chosen from the two flags; with neither attached only the
            // radiosonde type is written.
            datFileWriter.Write("            Instrument type = ");
            if (haveH2O & haveO3)
                datFileWriter.WriteLine("Water Vapor and Ozone Sonde");
            else if (haveO3 == true)
                datFileWriter.WriteLine("Ozone Sonde");
            else if (haveH2O == true)
                datFileWriter.WriteLine("Water Vapor Sonde");
            else
                datFileWriter.WriteLine("Vaisala Sonde");

            datFileWriter.WriteLine("             Vaisala number = " + Properties.Settings.Default.iMetSerialNumber);
            datFileWriter.WriteLine("                 A/D System = V7");
            datFileWriter.WriteLine("");

            datFileWriter.WriteLine("");
            datFileWriter.WriteLine("    THE DATA CONTAINED IN THIS FILE ARE PRELIMINARY");
            datFileWriter.WriteLine("     AND SUBJECT TO REPROCESSING AND VERIFICATION");
            // Points readers to the flight description file name from the settings, which
            // WriteDe1File also uses.
            datFileWriter.WriteLine("     FOR SOUNDING DETAILS REFER TO FILE " + Properties.Settings.Default.outputFileDe1);
            datFileWriter.WriteLine("");
            datFileWriter.WriteLine("");
            // Names are right-aligned in 10-character fields separated by commas, so the header
            // lines up with fixed-width data. The flag column below is 4 characters wide.
            datFileWriter.Write(string.Format(
                "{0,10},{1,10},{2,10},{3,10},{4,10},{5,10},{6,10},{7,10},{8,10}",
                "Time", "Press", "Alt", "Temp", "Traw", "Theta", "RH", "TFp V", "TVaisI"));
            if (haveO3) datFileWriter.Write(string.Format(
                ",{0,10},{1,10},{2,10},{3,10},{4,10},{5,10}",
                "O3 Cell I", "O3 P", "O3 Mr", "T Pump", "O3Bat", "I Pump"));
            if (haveH2O) datFileWriter.Write(string.Format(
                ",{0,10},{1,10},{2,10},{3,10},{4,10},{5,10},{6,10}",
                "TFp Hyg", "H2O Mr", "Batt", "TP2", "Cycle", "TOptic", "P Int"));
            // The flag column sits between the optional instrument blocks and the GPS block.
            datFileWriter.Write(string.Format(",{0,4}", "Fl"));
            datFileWriter.WriteLine(string.Format(",{0,10},{1,10},{2,10},{3,10},{4,10}",
                "GPS lat", "GPS lon", "GPS alt", "Wind", "Wind Dir"));
            // The units row repeats the same widths and optional blocks in the same order, so each
            // unit sits under its column name.
            datFileWriter.Write(string.Format(
                "{0,10},{1,10},{2,10},{3,10},{4,10},{5,10},{6,10},{7,10},{8,10}",
                "[min]", "[hpa]", "[km]", "[deg C]", "[deg C]", "[K]", "[%]", "[deg C]", "[degC]"));
            if (haveO3) datFileWriter.Write(string.Format(
                ",{0,10},{1,10},{2,10},{3,10},{4,10},{5,10}",
                "[uA]", "[mPa]", "[ppmv]", "[deg C]", "[V]", "[mA]"));
            if (haveH2O) datFileWriter.Write(string.Format(
                ",{0,10},{1,10},{2,10},{3,10},{4,10},{5,10},{6,10}",
                "[deg C]", "[ppmv]", "[V]", "[V]", "[%]", "[deg C]", "[mb]"));
            datFileWriter.Write(string.Format(",{0,4}", "[]"));
            datFileWriter.WriteLine(string.Format(",{0,10},{1,10},{2,10},{3,10},{4,10}",
                "[deg]", "[deg]", "[km]", "[m/s]", "[deg]"));
            // Closed here so the append writer in SetupOutputFiles can open the same file.
            datFileWriter.Close();
        }

        /// <summary>
        /// Write the flight description (de1) file, with ozonesonde and hygrometer details
        /// depending on which instruments are attached.
        /// </summary>
        public static void WriteDe1File(DateTime startUTCDateTime, DateTime launchUTCDateTime, OzoneData ozoneData, HygroData hygroData,
            HygroCalPacket hygroCalPacket, ThermistorCalibrations.Calibration hygrometerCalibration,
            PTUXData ptuxData, String reasonForFlightModeSwitch, PumpEfficiency.PumpEfficiency pumpEff)
        {
            // Writes the flight description file, overwriting any previous one. Missing or
            // inconsistent details for a configured instrument throw partway through.
            if (Properties.Settings.Default.outputFileDe1 == "")
                throw new Exception("De1 filename is empty");
            bool haveO3 = Properties.Settings.Default.ozonesondeAttached;
            bool haveH2O = Properties.Settings.Default.hygrometerAttached;
            using StreamWriter de1FileWriter = new StreamWriter(
                new FileStream(
                    Properties.Settings.Default.outputDirectory +
                    Properties.Settings.Default.outputSubdirectory +
                    Properties.Settings.Default.outputFileDe1,
                    FileMode.Create, FileAccess.Write));
            // The header timestamp is the start time; the launch date and time follow on their own
            // lines.
            de1FileWriter.WriteLine(string.Format(
                "DALMELIA/ALMEDOR flight description file produced on {0:d2}-{1:d2}-{2:d4} {3:d2}:{4:d2}:{5:d2} [GMT], SkySonde Client version {6}",
                startUTCDateTime.Day,
                startUTCDateTime.Month,
                startUTCDateTime.Year,
                startUTCDateTime.Hour,
                startUTCDateTime.Minute,
                startUTCDateTime.Second,
                System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString()));
            de1FileWriter.WriteLine("Telemetry and data analysis software written by Pat Doe and Lee Roe, DALMELIA.");
            de1FileWriter.WriteLine("              Flight number = " + Properties.Settings.Default.balloonProFlightName);
            de1FileWriter.WriteLine(string.Format(
                "                 Date [GMT] = {0:d2}-{1:d2}-{2:d4}",
                launchUTCDateTime.Day,
                launchUTCDateTime.Month,
                launchUTCDateTime.Year));
            de1FileWriter.WriteLine(string.Format(
                "                 Time [GMT] = {0:d2}:{1:d2}:{2:d2}",
                launchUTCDateTime.Hour,
                launchUTCDateTime.Minute,
                launchUTCDateTime.Second));
            de1FileWriter.WriteLine("                   Location = " + Properties.Settings.Default.stationName);
            de1FileWriter.WriteLine(string.Format("                  Longitude = {0:0.0000}", Properties.Settings.Default.stationLongitude));
            de1FileWriter.WriteLine(string.Format("                   Latitude = {0:0.0000}", Properties.Settings.Default.stationLatitude));
            de1FileWriter.WriteLine("Time stamp in raw data file = GMT");
            // Station altitude is stored in metres and shown in km, e.g. 1650 m gives 1.650.
            de1FileWriter.WriteLine(string.Format("       Launch altitude (km) = {0:0.000}",
                Properties.Settings.Default.stationAltitude / 1000.0));
            de1FileWriter.WriteLine(string.Format("      Surface pressure (mb) = {0:0.00}", Properties.Settings.Default.stationPressure));
            de1FileWriter.WriteLine(string.Format("  Surface temperature (deg) = {0:0.00}", Properties.Settings.Default.stationTemperature));
            de1FileWriter.WriteLine(string.Format("       Surface humidity (%) = {0:0.00}", Properties.Settings.Default.stationHumidity));

            de1FileWriter.Write("            Instrument type = ");
            if (haveH2O & haveO3)
                de1FileWriter.WriteLine("Water Vapor and Ozone Sonde");
            else if (haveO3 == true)
                de1FileWriter.WriteLine("Ozone Sonde");
            else if (haveH2O == true)
                de1FileWriter.WriteLine("Water Vapor Sonde");
            else
                de1FileWriter.WriteLine("Vaisala Sonde");

            de1FileWriter.WriteLine("             Vaisala number = " + Properties.Settings.Default.iMetSerialNumber);
            de1FileWriter.WriteLine("                 A/D System = V7");
            // Taken from the same setting that SetupCSVFile records in the CSV metadata.
            if (Properties.Settings.Default.applySolarRadiationCorrection)
                de1FileWriter.WriteLine("       Radiation correction = Yes");
            else
                de1FileWriter.WriteLine("       Radiation correction = No");
            if (haveH2O)
            {
                // When a calibration packet was received, its mirror number zero-padded to four
                // digits (42 becomes "0042") must equal the calibration's thermistor number
                // string.
                if(hygroCalPacket != null && string.Format("{0:d4}", hygroCalPacket.MirrorNumber) != hygrometerCalibration.ThermistorNumber)
                {
                    throw new Exception("Hygrometer mirror therm numbers don't agree between cal packet class and current calibration object");
                }
                de1FileWriter.WriteLine(string.Format(
                    "          Hygrometer number = {0}", hygrometerCalibration.ThermistorNumber));
                // The resistance lines below are labelled 0, -45 and -79 deg C, so the 3-point fit
                // must use exactly those temperatures.
                if (hygrometerCalibration.Fit3PointHolger.TemperatureA != 0
                    || hygrometerCalibration.Fit3PointHolger.TemperatureB != -45
                    || hygrometerCalibration.Fit3PointHolger.TemperatureC != -79)
                {
                    throw new Exception("Hygrometer 3-point fit temperature mismatch for " + hygrometerCalibration.ThermistorNumber);
                }
                // The "0." format rounds to a whole number, e.g. 12345.6 prints as 12346.
                de1FileWriter.WriteLine(string.Format(
                    "          Resistance,   0øC = {0:0.}", hygrometerCalibration.Fit3PointHolger.ResistanceA));
                de1FileWriter.WriteLine(string.Format(
                    "          Resistance, -45øC = {0:0.}", hygrometerCalibration.Fit3PointHolger.ResistanceB));
                de1FileWriter.WriteLine(string.Format(
                    "          Resistance, -79øC = {0:0.}", hygrometerCalibration.Fit3PointHolger.ResistanceC));
                if(hygroCalPacket != null)
                {
                    // A firmware version of 0.0 is treated as not reported, so no line is written
                    // for it.
                    if(hygroCalPacket.VersionMajor != 0 || hygroCalPacket.VersionMinor != 0)
                    {
                        de1FileWriter.WriteLine(string.Format(
                            "  Hygrometer Firmware Vers. = {0:d}.{1:d}", hygroCalPacket.VersionMajor, hygroCalPacket.VersionMinor));
                    }
                }
                // Same rule as the CSV metadata: no high-quality fit is reported as correction
                // applied; otherwise the fit's point count is given.
                if (hygrometerCalibration.FitHighQuality == null)
                {
                    de1FileWriter.WriteLine(" Low temperature correction = Yes");
                }
                else
                {
                    de1FileWriter.WriteLine(" Low temperature correction = Unneeded (" + hygrometerCalibration.FitHighQuality.Temperatures.Count() + "-point fit, no extrapolation)");
                }
                // These two values are fixed and written for every hygrometer.
                de1FileWriter.WriteLine("         Reference Resistor = 49900");
                de1FileWriter.WriteLine("     Heater coil resistance = 3.6");
            }
            if (haveO3 == true)
            {
                // Pump efficiency is required whenever an ozonesonde is attached; it supplies the
                // description block written further down.
                if (pumpEff == null) { throw new Exception("Invalid pump efficiency corrections while writing de1"); }
                de1FileWriter.WriteLine("         Ozone sonde number = " + Properties.Settings.Default.ozoneSerialNumber);
                // Shows the extrapolated total and, in parentheses, the extrapolated part alone,
                // e.g. 300.0 measured and 312.5 with extrapolation gives "312.5 (12.5)". Without
                // ozone data the value is left blank.
                de1FileWriter.WriteLine("Total ozone column (Dobson) = " +
                    (ozoneData != null ? string.Format("{0:0.0} ({1:0.0})",
                    ozoneData.TotalColumnOzoneWithExtrapolation, ozoneData.TotalColumnOzoneWithExtrapolation - ozoneData.TotalColumnOzone) : ""));
                de1FileWriter.WriteLine("                   Solution = " + Properties.Settings.Default.ozoneSolution);
                de1FileWriter.WriteLine(string.Format(
                    "  Time (sec) to pump 100 ml = {0:0.000}", Properties.Settings.Default.ozonePumpFlowrate));
                de1FileWriter.WriteLine(string.Format(
                    "     Lab temp. for flowrate = {0:0.000}", Properties.Settings.Default.ozoneLabTemperature));
                de1FileWriter.WriteLine(string.Format(
                    "  Lab humidity for flowrate = {0:0.000}", Properties.Settings.Default.ozoneLabHumidity));
                de1FileWriter.WriteLine(string.Format(
                    "    Dry flowrate correction = {0:0.00}", Properties.Settings.Default.ozoneRHFlowrateCorrection));
                de1FileWriter.WriteLine(string.Format(
                    "    Background current (uA) = {0:0.000}", Properties.Settings.Default.ozoneCellBackground));
                string pumpEffString;
                // The pump efficiency object builds its own description text, which is written
                // as-is.
                pumpEff.GetHeaderDescriptionOutput(out pumpEffString);
                de1FileWriter.WriteLine(pumpEffString);
                // This WriteLine overload fills the placeholders itself, so no string.Format is
                // needed.
                de1FileWriter.WriteLine("                Sonde Initial Preparation Date [GMT] = {0:d2}-{1:d2}-{2:d4}",
                    Properties.Settings.Default.sondeInitialPreparationDate.Day, Properties.Settings.Default.sondeInitialPreparationDate.Month,
                    Properties.Settings.Default.sondeInitialPreparationDate.Year);
                de1FileWriter.WriteLine("                ECC Pump Current from Test Unit [mA] = {0}",
                    Properties.Settings.Default.eccPumpCurrentFromTestUnit);
                // A blank label value gives an empty entry, and a value that does not parse as a
                // number throws. A number is echoed as typed and also converted from inches of
                // mercury to kPa, e.g. "10" prints "10, 33.9".
                string pumpPressureLabel = Properties.Settings.Default.eccPumpPressureFromLabel.Trim();
                if (pumpPressureLabel == "") { de1FileWriter.WriteLine("           ECC Pump Pressure from Label [in Hg, kPa] ="); }
                else {
                    double labelNumeric = 0; if (!double.TryParse(pumpPressureLabel, out labelNumeric)) { throw new Exception("Ozone pump pressure from label is invalid"); }
                    de1FileWriter.WriteLine("           ECC Pump Pressure from Label [in Hg, kPa] = {0}, {1:0.0}", pumpPressureLabel, labelNumeric * 3.386389); }
                string pumpVacuumLabel = Properties.Settings.Default.eccPumpVacuumFromLabel.Trim();
                if (pumpVacuumLabel == "") { de1FileWriter.WriteLine("             ECC Pump Vacuum from Label [in Hg, kPa] ="); }
                else {
                    double labelNumeric = 0; if (!double.TryParse(pumpVacuumLabel, out labelNumeric)) { throw new Exception("Ozone pump vaccum from label is invalid"); }
                    de1FileWriter.WriteLine("             ECC Pump Vacuum from Label [in Hg, kPa] = {0}, {1:0.0}", pumpVacuumLabel, labelNumeric * 3.386389); }
                de1FileWriter.WriteLine("       Background Current Before Exposure to O3 [uA] = {0}",
                    Properties.Settings.Default.backgroundCurrentBeforeExposureToO3);
                de1FileWriter.WriteLine("                   Time to Drop from 4 to 1.5 uA [s] = {0}",
                    Properties.Settings.Default.timeToDropFrom4To1p5uA);
                de1FileWriter.WriteLine("Background Current 10 Minutes After O3 Exposure [uA] = {0}",
                    Properties.Settings.Default.backgroundCurrent10MinutesAfterO3Exposure);
                de1FileWriter.WriteLine("                     Cathode Solution Number or Date = {0}",
                    Properties.Settings.Default.cathodeSolutionNumberOrDate);
            }
            // Column water totals are added only when the matching data objects are present.
            if (haveH2O == true && hygroData != null)
            {
                de1FileWriter.WriteLine(string.Format("    Hygro. Total Col. Water = {0:0.00}", hygroData.TotalColumnWaterLiquid));
            }
            if (ptuxData != null)
            {
                de1FileWriter.WriteLine(string.Format("Radiosonde Total Col. Water = {0:0.00}", ptuxData.TotalColumnWaterLiquid));
            }
            // The switch reason is written exactly as passed in.
            de1FileWriter.WriteLine("  Flight mode switch reason = " + reasonForFlightModeSwitch);
            de1FileWriter.WriteLine("   Pressure/altitude source = " + Properties.Settings.Default.pressureAltitudeDataSource);
            // A chain number is written only when several sondes of that kind are attached.
            if (Properties.Settings.Default.multipleOzonesondesAttached)
            {
                de1FileWriter.WriteLine("    Ozonesonde Chain Number = {0:d}", Properties.Settings.Default.ozonesondeChainNumber);
            }
            if (Properties.Settings.Default.multipleHygrometersAttached)
            {
                de1FileWriter.WriteLine("    Hygrometer Chain Number = {0:d}", Properties.Settings.Default.hygrometerChainNumber);
            }
            de1FileWriter.Close();
        }

        /// <summary>
        /// Return the number of lines in >filename<.
        /// </summary>
        public static int NumFileLines(string filename)
        {
            // Reads the whole file into memory to count its lines; an empty file gives 0.
            return System.IO.File.ReadAllLines(filename).Length;
        }
    }
}
