using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PluginReference;
using SkySonde_Client;
using SkySonde_Client.Properties;

namespace SkySonde.Tests
{
    /// <summary>
    /// A hand-made flight and the settings the configuration dialog leaves behind, shared by the
    /// tests that run the program's data path.
    /// </summary>
    static class TestFlight
    {
        public static readonly DateTime Start = new DateTime(2026, 6, 1, 12, 0, 0);
        public const double StationLatitude = 40.0, StationLongitude = -105.0, StationAltitude = 1600, StationPressure = 840.0;
        public const string PluginPacket = "01030612000BB827940000"; // ozone motor: 3000 rpm, 1013.2 hPa

        /// <summary>The folder of the program's assembly, holding its data files.</summary>
        public static string ProgramFolder
        {
            get { return Path.GetDirectoryName(typeof(PacketProcessor).Assembly.Location); }
        }

        static string LE(long value, int bytes)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < bytes; i++)
                sb.Append(((value >> (8 * i)) & 0xFF).ToString("X2"));
            return sb.ToString();
        }

        static string BE(long value, int bytes)
        {
            return ((value & ((1L << (8 * bytes)) - 1))).ToString("X" + (2 * bytes));
        }

        static string F(float value)
        {
            return string.Concat(BitConverter.GetBytes(value).Select(b => b.ToString("X2")));
        }

        public static string PTUX(double p, double t, double rh)
        {
            return "01040000" + LE((long)Math.Round(p * 100), 3) + LE((long)Math.Round(t * 100), 2) + LE((long)Math.Round(rh * 100), 2)
                + LE(52, 1) + LE(2500, 2) + LE(2400, 2) + LE(2300, 2) + "0000";
        }

        public static string GPSX(double lat, double lon, double alt, DateTime time)
        {
            return "0105" + F((float)lat) + F((float)lon) + LE((long)Math.Round(alt) + 5000, 2) + LE(8, 1)
                + F(2.0f) + F(-3.0f) + F(5.0f) + LE(time.Hour, 1) + LE(time.Minute, 1) + LE(time.Second, 1) + "0000";
        }

        public static string Ozone(double cellCurrent)
        {
            return "0103080100" + BE((long)Math.Round(cellCurrent * 1000), 2) + BE(3000, 2) + BE(60, 1) + BE(90, 1) + "0000";
        }

        /// <summary>A hygrometer data packet whose mirror thermistor reads the given resistance.</summary>
        public static string Hygrometer(double mirrorResistance, double pressure)
        {
            long adc = (long)Math.Round(mirrorResistance * 65535 / (49.9e3 + mirrorResistance));
            return "0103191000" + "00" + BE(1200, 2) + BE(1150, 2) + BE(300, 2) + BE(20, 2) + BE(adc, 2) + BE(32768, 2)
                + BE(100, 2) + BE(400, 2) + BE((long)Math.Round(pressure * 10), 2) + BE(215, 2) + BE(-45, 1) + BE(90, 1) + "0000";
        }

        /// <summary>A hygrometer calibration packet for mirror 1234, as in thermistor_calibrations.xml.</summary>
        public static string HygrometerCalibration()
        {
            return "01030D1000" + "01" + BE(1234, 2) + BE(2400, 2) + BE(18200, 2) + BE(139000, 4) + "0000";
        }

        static string RawLine(DateTime time, string packet)
        {
            return time.ToString("yyyy/MM/dd, HH:mm:ss.fff", CultureInfo.InvariantCulture) + ", " + packet;
        }

        /// <summary>
        /// Ten seconds on the ground, then a rise at about 5 m/s: a PTUX and GPSX packet every
        /// second, ozone and hygrometer packets between them, one calibration packet and one plug-in
        /// packet. Launch is detected from the falling pressure.
        /// </summary>
        public static List<string> RawLines(int seconds = 40)
        {
            List<string> lines = new List<string>();
            lines.Add(RawLine(Start, HygrometerCalibration()));
            for (int s = 0; s < seconds; s++)
            {
                DateTime t = Start.AddSeconds(s);
                int rising = Math.Max(0, s - 10);
                double p = StationPressure - 0.55 * rising;
                lines.Add(RawLine(t, PTUX(p, 20.0 - 0.03 * rising, 40.0)));
                lines.Add(RawLine(t.AddMilliseconds(200), GPSX(StationLatitude + 0.0001 * rising, StationLongitude + 0.0002 * rising, StationAltitude + 5 * rising, t)));
                lines.Add(RawLine(t.AddMilliseconds(400), Ozone(2.0)));
                lines.Add(RawLine(t.AddMilliseconds(600), Hygrometer(18200, p)));
                if (s == 5)
                    lines.Add(RawLine(t.AddMilliseconds(800), PluginPacket));
            }
            return lines;
        }

        public static string WriteRaw(string folder, List<string> lines)
        {
            string path = Path.Combine(folder, "testflight.raw");
            File.WriteAllLines(path, lines);
            return path;
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "skysonde-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// The settings a filled-in configuration dialog saves, for a replay of rawFile (or a
        /// live session when rawFile is null) writing into outputFolder.
        /// </summary>
        public static void Configure(string rawFile, string outputFolder)
        {
            Environment.CurrentDirectory = ProgramFolder;
            FileHelper.FileHelperSetup();
            Thread.CurrentThread.CurrentCulture = FileHelper.InvariantCultureInfo;
            Thread.CurrentThread.CurrentUICulture = FileHelper.InvariantCultureInfo;
            Settings s = Settings.Default;
            s.Reset();
            // Under Mono, Save() writes a string setting that nothing has read as "", which it then
            // reads back: read each one, so that what a test saves keeps its default.
            foreach (SettingsProperty property in s.Properties)
                _ = s[property.Name];
            s.dataSource = rawFile == null ? "SkySonde Server" : "RAW File";
            s.serverAddress = "127.0.0.1";
            s.reprocessingRAWFileName = rawFile ?? "";
            s.startAtDifferentDateTime = false;
            s.radiosondeType = "iMet-1";
            s.pressureAltitudeDataSource = "iMet Radiosonde";
            s.balloonProFlightName = "testflight";
            s.outputDirectory = outputFolder;
            s.outputSubdirectory = "";
            s.outputFileCSV = "testflight.csv";
            s.outputFileRAW = "testflight_out.raw";
            s.outputFileRawConfig = "testflight_out.rawconfig";
            s.outputFilePreDat = "testflightpre.dat";
            s.outputFileFltDat = "testflightflt.dat";
            s.outputFileDe1 = "testflight.de1";
            s.outputFileKML = "testflight.kml";
            s.stationName = "Test Station";
            s.stationNameAbbreviation = "TST";
            s.stationLatitude = StationLatitude;
            s.stationLongitude = StationLongitude;
            s.stationAltitude = StationAltitude;
            s.stationPressure = StationPressure;
            s.stationTemperature = 20.0;
            s.stationHumidity = 40.0;
            s.stationLandingAltitude = StationAltitude;
            s.riseRatesForPrediction = "Bursting Balloon, Fast";
            s.balloonCeilingForPrediction = 30000;
            s.ozonesondeAttached = true;
            s.ozoneSerialNumber = "Z1234";
            s.ozoneCellBackground = 0.02;
            s.ozonePumpFlowrate = 28.5;
            s.ozoneRHFlowrateCorrection = 2.0;
            s.ozoneLabTemperature = 22;
            s.ozoneLabHumidity = 30;
            s.ozoneSolution = "1.0% KI, full buffer";
            s.hygrometerAttached = true;
            s.hygroMirrorNumber = "1234";
            s.applySolarRadiationCorrection = true;
        }

        /// <summary>
        /// The program settings that the configuration dialog hands back: pump efficiency as
        /// read from pumpEff.xml.
        /// </summary>
        public static ProgramSettings ProgramSettings()
        {
            ProgramSettings programSettings = new ProgramSettings();
            var correction = programSettings.PumpEffCorrectionList.First(c => c.Name == Settings.Default.pumpEfficiencyCorrection);
            programSettings.PumpEff = new SkySonde_Client.PumpEfficiency.CubicCoeffPumpEfficiency(correction.Name, correction.Description,
                correction.PC0, correction.PC1, correction.PC2, correction.PC3);
            return programSettings;
        }

        /// <summary>
        /// PluginLoader looks in the plugins folder beside the running program. Under the test
        /// host that is the host's own folder, so the plug-ins built with the tests are put there.
        /// </summary>
        public static void EnsurePluginsFolder()
        {
            string plugins = Path.Combine(Application.StartupPath, "plugins");
            Directory.CreateDirectory(plugins);
            foreach (string dll in Directory.GetFiles(ProgramFolder, "*Plugin.dll"))
                File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)), true);
        }

        /// <summary>
        /// Closes every window a test left open, the status log viewer included, and runs the
        /// finalizers of what the windows dropped now, while nothing draws: Mono's GDI+ does not
        /// survive a font finalized while another window draws.
        /// </summary>
        public static void CloseWindows()
        {
            ErrorStatusHandler.Close();
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Dispose();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>Pumps the window messages until the condition holds or the time runs out.</summary>
        public static bool WaitFor(Func<bool> condition, int timeoutMS = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMS);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>The CSV header's columns and the data rows below it.</summary>
        public static (string[] header, List<string[]> rows) ReadCsv(string path)
        {
            string[] lines = File.ReadAllLines(path);
            int headerIndex = Array.FindIndex(lines, l => l.StartsWith("date ["));
            Func<string, string[]> split = l => l.Split(',').Select(c => c.Trim()).ToArray();
            return (split(lines[headerIndex]), lines.Skip(headerIndex + 1).Where(l => l.Trim().Length > 0).Select(split).ToList());
        }
    }
}
