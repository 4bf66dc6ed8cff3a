/*
 * Drives the real main window under xunit: a WinForms timer on the test thread polls the visible
 * forms and answers the configuration dialog, its advanced options and each message box as a user
 * would. Private fields are read by reflection to reach labels, status lights, plots, menus and
 * the packet processor. Each test starts the window on a replay of a raw file written in the
 * constructor, or connected to a local sonde server, and waits for the replay or live values. It
 * then checks readouts, plot menus, the status log, the about box or a plugin view. Dispose stops
 * the timer and closes whatever windows remain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PluginReference;
using SkySonde_Client;
using SkySonde_Client.Properties;
using Xunit;

namespace SkySonde.Tests
{
    /// <summary>
    /// The program as ProgramStart starts it: the main window, whose Load opens the configuration
    /// dialog; a timer on the window's thread answers the dialog and the message boxes as a user
    /// would.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own folder; the raw file and the output files are written there.
        /// </summary>
        readonly string folder = TestFlight.NewFolder();
        Timer answerer;
        readonly List<string> messageBoxes = new List<string>();
        MainClientForm window;
        /// <summary>
        /// Optional extra step run on the configuration dialog after the raw file and mirror are
        /// set, before Advanced Options is opened.
        /// </summary>
        Action<ConfigForm> fillConfiguration;
        /// <summary>
        /// Text of the button to click in message boxes, matched with '&amp;' mnemonics removed;
        /// the first button is clicked when none matches.
        /// </summary>
        string messageBoxAnswer = "OK";
        /// <summary>
        /// A posted click takes effect only after this tick, so a box can still be visible on the
        /// next tick; this set makes each box get one click and one entry in messageBoxes.
        /// </summary>
        readonly HashSet<Form> answered = new HashSet<Form>();
        /// <summary>
        /// 0 until the configuration dialog is filled, 1 while Advanced Options is awaited, 2 until
        /// that dialog closes and OK is clicked, 3 afterwards, so a later ConfigForm is not filled
        /// again.
        /// </summary>
        int configStage;

        public MainWindowTests()
        {
            TestFlight.EnsurePluginsFolder();
            PluginLoader.FullPluginList = null;
            // Settings point at a 30-line raw file to replay; the live test calls Configure again
            // with no raw file and a server port.
            TestFlight.Configure(TestFlight.WriteRaw(folder, TestFlight.RawLines(30)), folder);
        }

        /// <summary>
        /// The timer answering the dialogs, made on the test's own thread, which pumps it.
        /// </summary>
        void StartAnswering()
        {
            // The replay-lights test starts the timer and adds its own Tick handler before
            // StartAndReplay calls this again; the guard keeps that one timer and its handler.
            if (answerer != null)
                return;
            answerer = new Timer { Interval = 100 };
            answerer.Tick += (s, e) => Answer();
            answerer.Start();
        }

        public void Dispose()
        {
            answerer?.Stop();
            if (window != null && !window.IsDisposed)
            {
                window.Close();
                // Close may not take effect at once, so it is given up to 10 s before the window
                // is disposed.
                TestFlight.WaitFor(() => window.IsDisposed || !window.Visible, 10000);
                window.Dispose();
            }
            TestFlight.CloseWindows();
        }

        static T Field<T>(object owner, string name)
        {
            // GetField returns null for an unknown name, which fails here with a
            // NullReferenceException; a field of another type fails the cast.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        void Answer()
        {
            // The list is copied first because the handlers below can open or close forms during
            // the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
            {
                // Clicks are posted, so that a dialog they open is answered by a later tick. The
                // user fills the form, turns the data display on in Advanced Options, and clicks OK.
                if (form is ConfigForm config && configStage == 0)
                {
                    configStage = 1;
                    Field<TextBox>(config, "rawFileTextBox").Text = Settings.Default.reprocessingRAWFileName;
                    ComboBox mirrors = Field<ComboBox>(config, "hygroMirrorNumberComboBox");
                    // First throws if the shipped calibrations have no thermistor "1234", failing
                    // the test during startup.
                    mirrors.SelectedItem = mirrors.Items.Cast<ThermistorCalibrations.Calibration>().First(c => c.ThermistorNumber == "1234");
                    fillConfiguration?.Invoke(config);
                    // Posted with BeginInvoke so Advanced Options opens after this tick returns
                    // and is answered by a later tick.
                    config.BeginInvoke(new Action(Field<Button>(config, "advancedOptionsButton").PerformClick));
                }
                else if (form is AdvancedConfigOptionsDialog advanced && configStage == 1)
                {
                    configStage = 2;
                    Field<CheckBox>(advanced, "enableDataDisplayInitiallyCheckBox").Checked = true;
                    advanced.BeginInvoke(new Action(advanced.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick));
                }
                else if (form is ConfigForm accepted && configStage == 2 && !Application.OpenForms.OfType<AdvancedConfigOptionsDialog>().Any(f => f.Visible))
                {
                    // Reached only once the Advanced Options dialog is no longer visible, so OK is
                    // clicked after the data display setting has been accepted.
                    configStage = 3;
                    accepted.BeginInvoke(new Action(Field<Button>(accepted, "okButton").PerformClick));
                }
                else if ((form.GetType().Name.Contains("MessageBox") || form is AboutBox) && !answered.Contains(form))
                {
                    answered.Add(form);
                    messageBoxes.Add(form.Text);
                    Button button = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == messageBoxAnswer)
                        ?? form.Controls.OfType<Button>().First();
                    form.BeginInvoke(new Action(button.PerformClick));
                }
            }
        }

        /// <summary>Starts the program, answering its configuration dialog, and waits for the replay.</summary>
        PacketProcessor StartAndReplay()
        {
            StartAnswering();
            window = new MainClientForm();
            window.Show();
            // Read right after Show; the window's Load has run the configuration dialog by then,
            // answered by the timer.
            PacketProcessor processor = Field<PacketProcessor>(window, "packetProcessor");
            Assert.NotNull(processor);
            // threadCloseFinished is read by reflection until the replay thread reports it has
            // stopped.
            Assert.True(TestFlight.WaitFor(() => Field<bool>(window, "threadCloseFinished")), "replay did not finish");
            // The replay ends with a message box, answered by the timer.
            Assert.True(TestFlight.WaitFor(() => messageBoxes.Contains("Finished Reprocessing")), string.Join(", ", messageBoxes));
            return processor;
        }

        [Fact]
        public void ReplaySession_FillsTheReadOutsStatusLightsAndPlots()
        {
            HashSet<string> lights = new HashSet<string>();
            StartAnswering();
            // Samples the five status lights on every tick, since each may be on only briefly
            // during the replay.
            answerer.Tick += (s, e) =>
            {
                foreach (string light in new[] { "ptuxReceived", "gpsxReceived", "o3Received", "h2oReceived", "otherReceived" })
                    if (window != null && Field<bool>(window, light))
                        lights.Add(light);
            };
            StartAndReplay();

            Assert.Contains("Finished Reprocessing", messageBoxes);
            // Sorted so the check does not depend on the order the lights were seen; each of the
            // five must have been on at least once.
            Assert.Equal(new[] { "gpsxReceived", "h2oReceived", "o3Received", "otherReceived", "ptuxReceived" }, lights.OrderBy(l => l));
            Assert.Equal("40.00", Field<Label>(window, "iMetHumidityLabel").Text);
            Assert.Equal("8", Field<Label>(window, "gpsNumSatsLabel").Text);
            Assert.Equal("2.000", Field<Label>(window, "ozoneCellCurrentLabel").Text);
            Assert.Equal("9.0", Field<Label>(window, "hygroBatteryVoltageLabel").Text);
            Assert.True(Field<SinglePlot>(window, "radiosondeAirTemperaturePlot").NumPlotPoints() > 0);
        }

        [Fact]
        public void PlotCheckBoxShowsItsPlot_AndPlotMenusChangeEveryPlot()
        {
            StartAndReplay();
            CheckBox temperature = Field<CheckBox>(window, "iMetAirTemperatureCheckBox");
            SinglePlot plot = Field<SinglePlot>(window, "radiosondeAirTemperaturePlot");

            temperature.Checked = true;
            Assert.True(plot.Visible);
            plot.Close();
            Assert.True(TestFlight.WaitFor(() => !temperature.Checked, 5000));
            Assert.False(plot.Visible);

            List<SinglePlot> plots = Field<List<SinglePlot>>(window, "singlePlotList");
            int[] before = plots.Select(p => p.NumPlotPoints()).ToArray();
            Field<ToolStripMenuItem>(window, "reducePlotPointsToolStripMenuItem").PerformClick();
            // Only plots that held more than one point must have fewer after reduction; empty or
            // single-point plots are not checked.
            Assert.All(plots.Select((p, i) => (p, i)).Where(pi => before[pi.i] > 1), pi => Assert.True(pi.p.NumPlotPoints() < before[pi.i]));

            Field<ToolStripMenuItem>(window, "plotSymbolsOnlyToolStripMenuItem").PerformClick();
            Assert.True(Field<ToolStripMenuItem>(window, "plotSymbolsOnlyToolStripMenuItem").Checked);
            Assert.False(Field<ToolStripMenuItem>(window, "plotLinesOnlyToolStripMenuItem").Checked);
            // One menu click sets the symbol mode of every plot in singlePlotList, read from each
            // plot's private field.
            Assert.All(plots, p => Assert.Equal(SinglePlot.SymbolLineState.SYMBOLS_ONLY, Field<SinglePlot.SymbolLineState>(p, "symbolLineState")));
        }

        [Fact]
        public void LiveSession_ShowsLiveValues_ForceFlightModeThenQuitFinishesTheOutputFiles()
        {
            int port = TestFlight.FreePort();
            string raw = TestFlight.WriteRaw(folder, TestFlight.RawLines(60));
            // The server runs on a background thread so it does not keep the test process alive
            // after the test ends.
            new System.Threading.Thread(() => SondeServer.Program.Run(port, raw, 100)) { IsBackground = true }.Start();
            TestFlight.Configure(null, folder);
            Settings.Default.serverPort = port;
            StartAnswering();
            window = new MainClientForm();
            window.Show();
            PacketProcessor processor = Field<PacketProcessor>(window, "packetProcessor");
            // Live packets arrive from the server; the ozone label reaching 2.000 shows data has
            // been decoded and displayed.
            Assert.True(TestFlight.WaitFor(() => Field<Label>(window, "ozoneCellCurrentLabel").Text == "2.000", 20000));
            Assert.False(processor.InFlightMode);

            // The force-flight-mode confirmation is answered Yes; without it the timer would click
            // the first button.
            messageBoxAnswer = "Yes";
            Field<ToolStripMenuItem>(window, "forceFlightModeToolStripMenuItem").PerformClick();
            Assert.True(processor.InFlightMode);
            // The menu item is disabled once flight mode is on, so it cannot be forced twice.
            Assert.True(TestFlight.WaitFor(() => !Field<ToolStripMenuItem>(window, "forceFlightModeToolStripMenuItem").Enabled, 5000));

            Field<ToolStripMenuItem>(window, "quitToolStripMenuItem").PerformClick();
            Assert.True(TestFlight.WaitFor(() => window.IsDisposed || !window.Visible, 10000));
            string outputs = folder + Settings.Default.outputSubdirectory;
            Assert.Contains("Landing Point", File.ReadAllText(outputs + Settings.Default.outputFileKML));
            Assert.NotEmpty(File.ReadAllLines(outputs + Settings.Default.outputFileRAW));
            Assert.True(new FileInfo(outputs + Settings.Default.outputFileFltDat).Length > 0);
            // The reason for the flight mode switch is written to this output file.
            Assert.Contains("forced from menu", File.ReadAllText(outputs + Settings.Default.outputFileDe1));
        }

        [Fact]
        public void StatusLogListsTheReportedMessages_AndTheAboutBoxOpens()
        {
            StartAndReplay();
            ErrorStatusHandler.ReportStatus("a message for the log");

            Field<ToolStripMenuItem>(window, "showErrorStatusLogToolStripMenuItem").PerformClick();
            Form log = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Error/Status Log");
            Assert.True(TestFlight.WaitFor(() => log.Controls.OfType<ListBox>().Single().Items.Cast<string>().Any(m => m.EndsWith("a message for the log")), 5000));
            Assert.Contains(log.Controls.OfType<ListBox>().Single().Items.Cast<string>(), m => m.Contains("Successfully finished reprocessing data"));

            Field<ToolStripMenuItem>(window, "aboutToolStripMenuItem").PerformClick();
            Assert.Contains(messageBoxes, t => t.Contains("About"));
        }

        [Fact]
        public void EnabledPlugin_ShowsItsViewWithThePacketsValues()
        {
            fillConfiguration = config =>
            {
                CheckedListBox plugins = Field<CheckedListBox>(config, "instrumentPluginsCheckedListBox");
                // FindIndex gives -1 when no plugin has this name, and SetItemChecked then throws.
                int motor = plugins.Items.Cast<PluginBase>().ToList().FindIndex(p => p.InstrumentName == "Ozone Motor RPM Monitor");
                plugins.SetItemChecked(motor, true);
            };
            StartAndReplay();

            Form viewer = Application.OpenForms.Cast<Form>().Single(f => f is PluginInstrumentDataWindow);
            Assert.True(viewer.Visible);
            List<string> texts = new List<string>();
            Action<Control> collect = null;
            // The delegate is declared null first so the lambda can call itself on each child,
            // collecting the text of every control in the viewer.
            collect = c => { texts.Add(c.Text); foreach (Control child in c.Controls) collect(child); };
            collect(viewer);
            Assert.Contains(texts, t => t.Contains("Motor: 3000 rpm") && t.Contains("1013.2 hPa"));
        }
    }
}
