/*
 * These tests run PacketProcessor the way the main window does: TestFlight writes the settings and
 * a raw flight file, Start wires every callback to a field or list of this class, and
 * StartDataCollection runs the replay or live session. The test thread then polls those fields
 * with WaitFor, which pumps messages, so callbacks invoked on the window can arrive. Cleanup is
 * always StartCleanup and then FinishCleanup. The checks read the CSV, raw, KML and other files
 * written into the test's folder, including the NMEA sentences from the GPS output and the columns
 * that enabled plug-ins add.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PluginReference;
using SkySonde_Client;
using SkySonde_Client.Properties;
using Xunit;

namespace SkySonde.Tests
{
    /// <summary>
    /// The data path as the main window joins it: settings, ProgramSettings, calibrations,
    /// callbacks, a window to invoke on, StartDataCollection.
    /// </summary>
    public class PacketProcessorTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test writes its output files into a
        /// fresh temporary folder.
        /// </summary>
        readonly string folder = TestFlight.NewFolder();
        Form window;
        /// <summary>
        /// These are set by the processor's callbacks and polled by WaitFor on the test thread.
        /// </summary>
        bool reprocessingFinished, threadFinished, flightModeEntered;
        readonly List<PacketProcessor.StatusIndicator> statuses = new List<PacketProcessor.StatusIndicator>();
        /// <summary>
        /// statusMessages is locked both in the status callback and in the test that searches it;
        /// the other two lists are used without a lock.
        /// </summary>
        readonly List<string> statusMessages = new List<string>();
        readonly List<string> nmeaSentences = new List<string>();

        public PacketProcessorTests()
        {
            // Each test starts with no plug-ins; the plug-in test fills the list itself through
            // LoadPlugins.
            PluginLoader.FullPluginList = new List<PluginBase>();
            ErrorStatusHandler.CallbackShowStatusMessage = m => { lock (statusMessages) statusMessages.Add(m); };
        }

        public void Dispose()
        {
            // Unhooks the static status callback so a later test's messages don't land in this
            // instance's list.
            ErrorStatusHandler.CallbackShowStatusMessage = null;
            window?.Dispose();
        }

        PacketProcessor Start()
        {
            // Made on the test's own thread, which pumps its messages while waiting.
            window = new Form();
            // Reading Handle creates the window's handle now, on this thread; a control without a
            // handle can't be invoked on.
            IntPtr handle = window.Handle;
            PacketProcessor processor = new PacketProcessor(TestFlight.ProgramSettings(), new ThermistorCalibrations(), false, false);
            processor.InvokingControl = window;
            processor.FlightModeEntered = () => flightModeEntered = true;
            processor.ReprocessingFinished = () => reprocessingFinished = true;
            processor.ThreadFinished = () => threadFinished = true;
            processor.SetStatus = indicator => statuses.Add(indicator);
            processor.GPSNMEAOutput = sentence => nmeaSentences.Add(sentence);
            // Called only after every callback is assigned, so no early status or flight-mode
            // event is missed.
            processor.StartDataCollection();
            return processor;
        }

        PacketProcessor Replay(List<string> lines)
        {
            // Configure points reprocessingRAWFileName at the file just written and sets the
            // source to "RAW File".
            TestFlight.Configure(TestFlight.WriteRaw(folder, lines), folder);
            PacketProcessor processor = Start();
            Assert.True(TestFlight.WaitFor(() => threadFinished), "replay did not finish");
            processor.StartCleanup();
            processor.FinishCleanup();
            return processor;
        }

        static void AssertColumn(string[] header, string[] row, string column, string expected)
        {
            // Prefix match, because header names carry units after the name; the first matching
            // column is used.
            int index = Array.FindIndex(header, h => h.StartsWith(column));
            Assert.True(index >= 0, "no column " + column);
            Assert.Equal(expected, row[index]);
        }

        [Fact]
        public void RawReplay_WritesEveryOutputWithRowsMatchingTheHeader()
        {
            PacketProcessor processor = Replay(TestFlight.RawLines());

            Assert.True(reprocessingFinished);
            Assert.True(flightModeEntered);
            Assert.True(processor.InFlightMode);
            // With the default of 40 seconds, launch starts at second 10, so the replay enters
            // flight mode.
            var (header, rows) = TestFlight.ReadCsv(folder + "testflight.csv");
            Assert.True(rows.Count >= 30);
            Assert.All(rows, row => Assert.Equal(header.Length, row.Length));
            string[] last = rows.Last();
            // iMet humidity 40.00 comes from PTUX's rh of 40, the cell current 2.000 from
            // Ozone(2.0), the 8 satellites from GPSX, and the mirror number 1234 from the
            // calibration packet.
            AssertColumn(header, last, "iMet humidity", "40.00");
            AssertColumn(header, last, "O3 cell current", "2.000");
            AssertColumn(header, last, "hygrometer battery voltage", "9.0");
            AssertColumn(header, last, "GPS num satellites", "8");
            AssertColumn(header, last, "mirror number", "1234");
            foreach (string file in new[] { "testflightpre.dat", "testflightflt.dat", "testflight.kml", "testflight.de1", "testflight_out.rawconfig", "testflight_out.raw" })
                Assert.True(new FileInfo(folder + file).Length > 0, file + " is empty");
            Assert.Contains("Landing Point", File.ReadAllText(folder + "testflight.kml"));
        }

        [Fact]
        public void RawReplay_GoesOnPastALineThatIsNoPacket()
        {
            List<string> lines = TestFlight.RawLines(20);
            // Inserted after the first few packets; "ZZ" is not hex, so this line can't decode as
            // a packet.
            lines.Insert(5, "2026/06/01, 12:00:01.900, 0104ZZ");
            Replay(lines);

            Assert.True(reprocessingFinished);
            Assert.True(TestFlight.ReadCsv(folder + "testflight.csv").rows.Count >= 18);
        }

        [Fact]
        public void LiveSession_ReadsTheSondeServerAsTheReplayDoes()
        {
            List<string> lines = TestFlight.RawLines(8);
            string raw = TestFlight.WriteRaw(folder, lines);
            // FreePort binds port 0 to get a free port and releases it; the sleep gives the server
            // thread time to start listening.
            int port = TestFlight.FreePort();
            new Thread(() => SondeServer.Program.Run(port, raw, 120)) { IsBackground = true }.Start();
            // A null raw file selects "SkySonde Server"; the port is set after Configure because
            // Configure resets all settings.
            TestFlight.Configure(null, folder);
            Settings.Default.serverPort = port;
            Thread.Sleep(300);

            PacketProcessor processor = Start();
            // The flight's last packet is its ninth hygrometer packet (the first is the calibration).
            Assert.True(TestFlight.WaitFor(() => statuses.Count(i => i == PacketProcessor.StatusIndicator.H2O) == 9, 20000));
            // In a live session the thread ends only after StartCleanup, so the wait for
            // threadFinished comes between the two cleanup calls.
            processor.StartCleanup();
            Assert.True(TestFlight.WaitFor(() => threadFinished));
            processor.FinishCleanup();

            // Only the third field, the packet hex, is compared; the timestamps of a live session
            // are those of reception.
            Assert.Equal(lines.Select(l => l.Split(',')[2].Trim()), File.ReadAllLines(folder + "testflight_out.raw").Select(l => l.Split(',')[2].Trim()));
            var (header, rows) = TestFlight.ReadCsv(folder + "testflight.csv");
            Assert.Equal(7, rows.Count);
            // The last packet is at second 7, before the rise starts at second 10, so its pressure
            // is still the station's 840.
            AssertColumn(header, rows.Last(), "iMet pressure", "840.00");
        }

        [Fact]
        public void ForcedFlightMode_AndGFSWindsFromTheWindServerReachThePrediction()
        {
            string profile = Path.Combine(folder, "profile.txt");
            // The heights are out of order, and u is 20 at every height, so the wind is the same
            // at any altitude.
            File.WriteAllText(profile, "# height,u,v\n30000,20,0\n0,20,0\n15000,20,0\n");
            new Thread(() => WindServer.Program.Run(8731, profile)) { IsBackground = true }.Start();
            Thread.Sleep(300);
            TestFlight.Configure(TestFlight.WriteRaw(folder, TestFlight.RawLines(8)), folder);
            PacketProcessor processor = Start();
            Assert.True(TestFlight.WaitFor(() => threadFinished));
            // RawLines(8) ends before the rise at second 10, so the pressure never falls and
            // flight mode is not detected.
            Assert.False(processor.InFlightMode);

            processor.ForceFlightMode();
            Assert.True(processor.InFlightMode);
            Assert.True(flightModeEntered);

            // Winds of 20 m/s blowing toward the east carry the predicted landing east of the sonde.
            Assert.True(TestFlight.WaitFor(() => { lock (statusMessages) return statusMessages.Any(m => m.Contains("Successfully downloaded GFS winds")); }));
            // The prediction starts from a point 400 m above the station.
            Assert.True(processor.LandingPointPredictor.UpdateLandingPrediction(TestFlight.StationLatitude, TestFlight.StationLongitude, TestFlight.StationAltitude + 400, true));
            processor.LandingPointPredictor.GetPredictionVariablesThreadSafe(out _, out _, out double landingLat, out double landingLon, out double timeToLanding, out _);
            Assert.InRange(landingLat, TestFlight.StationLatitude - 0.05, TestFlight.StationLatitude + 0.05);
            Assert.True(landingLon > TestFlight.StationLongitude + 0.5);
            Assert.True(timeToLanding > 0);
            processor.StartCleanup();
            processor.FinishCleanup();
        }

        [Fact]
        public void GpsOutputOn_GivesNMEASentencesOfEachFix()
        {
            TestFlight.Configure(TestFlight.WriteRaw(folder, TestFlight.RawLines(3)), folder);
            // Set after Configure, which resets every setting.
            Settings.Default.enableGPSOutput = true;
            PacketProcessor processor = Start();
            Assert.True(TestFlight.WaitFor(() => threadFinished));

            string gga = nmeaSentences.First(n => n.StartsWith("$GPGGA"));
            // The time 120000 is Start's 12:00:00, 4000.0000,N and 10500.0000,W are 40° and -105°
            // as degrees and minutes, 08 is GPSX's satellite count, and 1600.0 is the altitude
            // before the rise.
            Assert.StartsWith("$GPGGA,120000,4000.0000,N,10500.0000,W,1,08,,1600.0,M", gga);
            Assert.Contains(nmeaSentences, n => n.StartsWith("$GPRMC,120000,A,4000.0000,N,10500.0000,W"));
            foreach (string sentence in nmeaSentences)
            {
                // The NMEA checksum is the XOR of every character between '$' and '*', written as
                // two uppercase hex digits.
                string body = sentence.Substring(1, sentence.IndexOf('*') - 1);
                Assert.Equal(body.Aggregate(0, (x, c) => x ^ c).ToString("X2"), sentence.Substring(sentence.IndexOf('*') + 1, 2));
                Assert.EndsWith("\r\n", sentence);
            }
            processor.StartCleanup();
            processor.FinishCleanup();
        }

        [Fact]
        public void PluginsLoadInOrderAndOnlyEnabledOnesWriteColumns()
        {
            TestFlight.EnsurePluginsFolder();
            Environment.CurrentDirectory = TestFlight.ProgramFolder;
            // pluginOrder.xml is written to the program folder, which Configure also makes the
            // current directory.
            File.WriteAllText("pluginOrder.xml", "<plugins><plugin>RadioStatsPlugin</plugin><plugin>OzoneMotorRPMPlugin</plugin></plugins>");
            // A library whose name holds a dot, beside the plug-ins: loaded by its whole name, it holds no plug-in.
            string dotted = Path.Combine(Application.StartupPath, "plugins", "MathNet.Numerics.dll");
            File.Copy(typeof(MathNet.Numerics.Constants).Assembly.Location, dotted, true);
            try
            {
                PluginLoader.LoadPlugins();
            }
            finally
            {
                // Removed even if loading throws, so no later test sees this order or the extra
                // library.
                File.Delete("pluginOrder.xml");
                File.Delete(dotted);
            }
            Assert.Equal(new[] { "RadioStatsPlugin", "OzoneMotorRPMPlugin" }, PluginLoader.FullPluginList.Take(2).Select(p => p.GetType().Name));
            Assert.Equal(8, PluginLoader.FullPluginList.Count);
            Assert.Empty(PluginLoader.EnabledPluginList);

            // Index 1 is OzoneMotorRPMPlugin, by the order just checked.
            PluginBase motor = PluginLoader.FullPluginList[1];
            motor.Enabled = true;
            motor.GetConfigPanel();
            motor.ParseConfigPanel();
            motor.GetDataViewPanel();
            // Fifteen seconds include the plug-in packet at second 5.
            Replay(TestFlight.RawLines(15));

            var (header, rows) = TestFlight.ReadCsv(folder + "testflight.csv");
            // Only the enabled motor plug-in adds columns, after the hygrometer's last column;
            // RadioStatsPlugin, not enabled, adds none.
            Assert.Equal(new[] { "cal -79 deg C", "ozone motor speed [RPM]", "ozone motor rpm monitor pressure [mb]" }, header.Skip(header.Length - 3));
            // The last row still holds the 3000 rpm and 1013.2 of the single plug-in packet sent
            // at second 5.
            Assert.Equal(new[] { "3000", "1013.2" }, rows.Last().Skip(header.Length - 2));
        }
    }
}
