using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using PluginReference;
using SkySonde_Client;
using SkySonde_Client.Properties;
using Xunit;

namespace SkySonde.Tests
{
    /// <summary>
    /// The configuration dialog as the main window opens it: created with the calibrations,
    /// filled in through its controls as a user would, its buttons clicked.
    /// </summary>
    public class ConfigFormTests : IDisposable
    {
        readonly string folder = TestFlight.NewFolder();
        ConfigForm form;

        public ConfigFormTests()
        {
            // The settings a previous flight left behind; the dialog opens filled with them.
            TestFlight.Configure(null, folder);
            TestFlight.EnsurePluginsFolder();
            PluginLoader.FullPluginList = null;
        }

        public void Dispose()
        {
            form?.Dispose();
            TestFlight.CloseWindows();
        }

        static T Field<T>(ConfigForm f, string name)
        {
            return (T)typeof(ConfigForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        }

        static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        /// <summary>
        /// Runs act while a timer answers each modal window it opens (MessageBox.Show would
        /// otherwise block under Xvfb): a file dialog is accepted with the file preset in it (its
        /// Open button), any other window is closed as with its close box, which gives Cancel.
        /// Returns the captions of the windows answered.
        /// </summary>
        static List<string> Answering(Action act)
        {
            List<string> captions = new List<string>();
            List<Form> answered = new List<Form>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && !answered.Contains(f));
                if (modal == null)
                    return;
                answered.Add(modal);
                captions.Add(modal.Text);
                Button open = Descendants(modal).OfType<Button>().FirstOrDefault(b => b.Text == "Open");
                if (open != null)
                    open.PerformClick();
                else
                    modal.Close();
            };
            timer.Start();
            try
            {
                act();
            }
            finally
            {
                timer.Dispose();
            }
            return captions;
        }

        void Open()
        {
            Assert.Empty(Answering(() =>
            {
                form = new ConfigForm(new ThermistorCalibrations());
                form.Show();
            }));
        }

        void Type(string control, string text) { Field<Control>(form, control).Text = text; }
        string Text(string control) { return Field<Control>(form, control).Text; }
        List<string> Click(string button) { return Answering(() => Field<Button>(form, button).PerformClick()); }

        void ShowTab(string page)
        {
            Field<TabControl>(form, "tabControl1").SelectedTab = Field<TabPage>(form, page);
        }

        /// <summary>
        /// Fills what this flight changes or lacks in the saved settings: a RAW file replay, the
        /// output folder typed without its trailing separator, an in-range cell background, a
        /// solution, the other pump efficiency and the mirror calibration.
        /// </summary>
        void FillFlight(string rawFile)
        {
            Field<ComboBox>(form, "dataSourceComboBox").SelectedIndex = 1;
            Type("rawFileTextBox", rawFile);
            Type("outputDirectoryTextBox", folder.TrimEnd(Path.DirectorySeparatorChar));
            Type("balloonCompatibleFlightNameTextBox", "Test Flight");
            Type("stationNameTextBox", "Mesa Top");
            Type("stationLatitudeTextBox", "39.5");
            Type("ozoneCellBackgroundTextBox", "0.03");
            Type("ozoneSolutionTextBox", "SST1.0");
            Field<ComboBox>(form, "pumpEfficiencyCorrectionComboBox").SelectedIndex = 1;
            Field<ComboBox>(form, "hygroMirrorNumberComboBox").SelectedIndex = 0;
        }

        [Fact]
        public void CompleteForm_IsAcceptedSavingSettingsAndBuildingOutputNamesAndFolder()
        {
            Settings.Default.Save(); // on disk: the previous flight's settings
            Open();
            FillFlight(TestFlight.WriteRaw(folder, TestFlight.RawLines(3)));

            Assert.Empty(Click("okButton"));

            Assert.Equal(DialogResult.OK, form.DialogResult);
            Settings.Default.Reload(); // what OK saved
            Settings s = Settings.Default;
            Assert.Equal(("Mesa Top", 39.5, 0.03, "SST1.0", "Komhyr 1986"), (s.stationName, s.stationLatitude, s.ozoneCellBackground, s.ozoneSolution, s.pumpEfficiencyCorrection));
            // The name is lower-cased and dated by the RAW file's first line.
            string dated = "test flight_20260601";
            Assert.Equal(folder, s.outputDirectory);
            Assert.Equal(dated + Path.DirectorySeparatorChar, s.outputSubdirectory);
            Assert.Equal(new[] { dated + ".csv", dated + ".raw", dated + ".rawconfig", dated + ".kml", "test flightflt.dat", "test flightpre.dat", "test flight.de1" },
                new[] { s.outputFileCSV, s.outputFileRAW, s.outputFileRawConfig, s.outputFileKML, s.outputFileFltDat, s.outputFilePreDat, s.outputFileDe1 });
            Assert.True(Directory.Exists(folder + dated));
            Assert.Equal("Komhyr 1986", form.ProgramSettings.PumpEff.Name);
            Assert.Equal(1.055, form.ProgramSettings.PumpEff.GetPumpEfficiencyCorrection(10.0), 6);
        }

        [Fact]
        public void EmptyFlightOrStationName_IsRefusedAndTheDialogStaysOpen()
        {
            Open();
            FillFlight(TestFlight.WriteRaw(folder, TestFlight.RawLines(3)));

            Type("balloonCompatibleFlightNameTextBox", "");
            Assert.Equal(new[] { "Empty Field Error" }, Click("okButton"));
            Assert.NotEqual(DialogResult.OK, form.DialogResult);
            Assert.True(form.Visible);

            Type("balloonCompatibleFlightNameTextBox", "Test Flight");
            Type("stationNameTextBox", " ");
            Assert.Equal(new[] { "Error" }, Click("okButton"));
            Assert.NotEqual(DialogResult.OK, form.DialogResult);
            Assert.True(form.Visible);
        }

        [Fact]
        public void StationAndOzoneSolutionPresets_FillTheirFields()
        {
            Open();
            List<XElement> stations = XDocument.Load("stationDefaults.xml").Descendants("station").ToList();
            Type("stationWindSpeedTextBox", "5");
            Field<ComboBox>(form, "stationDefaultsComboBox").SelectedIndex = 0;

            Assert.Equal(stations[0].Element("name").Value, Text("stationNameTextBox"));
            Assert.Equal(stations[0].Element("abbreviation").Value, Text("stationNameAbbreviationTextBox"));
            foreach (string item in new[] { "latitude", "longitude", "altitude", "pressure", "temperature", "humidity", "landingAltitude" })
                Assert.Equal(double.Parse(stations[0].Element(item).Value), double.Parse(Text("station" + char.ToUpper(item[0]) + item.Substring(1) + "TextBox")), 6);
            Assert.Equal("", Text("stationWindSpeedTextBox"));

            // A station whose entry leaves the surface values out blanks them.
            Field<ComboBox>(form, "stationDefaultsComboBox").SelectedIndex = 1;
            Assert.Equal(stations[1].Element("name").Value, Text("stationNameTextBox"));
            Assert.Equal(new[] { "", "", "" }, new[] { Text("stationPressureTextBox"), Text("stationTemperatureTextBox"), Text("stationHumidityTextBox") });

            Field<ComboBox>(form, "ozoneSolutionComboBox").SelectedIndex = 1;
            Assert.Equal(XDocument.Load("ozonesondeSolutionDefaults.xml").Descendants("description").ElementAt(1).Value, Text("ozoneSolutionTextBox"));
        }

        [Fact]
        public void PickingARawFile_LoadsItsRawconfigIntoTheFields()
        {
            string raw = TestFlight.WriteRaw(folder, TestFlight.RawLines(3));
            PluginLoader.LoadPlugins();
            PluginBase motor = PluginLoader.FullPluginList.Single(p => p.GetType().Name == "OzoneMotorRPMPlugin");
            motor.Enabled = true;
            Settings.Default.stationName = "Rawconfig Station";
            Settings.Default.stationLatitude = 12.5;
            Settings.Default.ozoneSerialNumber = "Z9876";
            Settings.Default.hygroMirrorNumber = "2345";
            Settings.Default.notesAboutTheFlight = "windy launch";
            new ProgramSettings().SaveProgramSettings(raw + "config");
            TestFlight.Configure(null, folder);
            motor.Enabled = false;

            Open();
            Field<ComboBox>(form, "dataSourceComboBox").SelectedIndex = 1;
            Field<OpenFileDialog>(form, "openRAWFileDialog").FileName = raw;
            Assert.Equal(new[] { "Open" }, Click("rawFileButton"));

            Assert.Equal(raw, Text("rawFileTextBox"));
            Assert.Equal("Rawconfig Station", Text("stationNameTextBox"));
            Assert.Equal(12.5, double.Parse(Text("stationLatitudeTextBox")));
            Assert.Equal("Z9876", Text("ozoneSeriaNumberTextBox"));
            Assert.Equal("windy launch", Text("notesAboutTheFlightRichTextBox"));
            var mirror = (ThermistorCalibrations.Calibration)Field<ComboBox>(form, "hygroMirrorNumberComboBox").SelectedItem;
            Assert.Equal("2345", mirror.ThermistorNumber);
            // Loaded a second time, the mirror list still holds each calibration once.
            Assert.Equal(new ThermistorCalibrations().CalibrationList.Count, Field<ComboBox>(form, "hygroMirrorNumberComboBox").Items.Count);
            CheckedListBox plugins = Field<CheckedListBox>(form, "instrumentPluginsCheckedListBox");
            Assert.Equal(new[] { motor }, plugins.CheckedItems.Cast<PluginBase>());
        }

        // Saturation vapour pressure over water (Buck 1996), hPa.
        static double Buck(double t) { return 6.1121 * Math.Exp((18.678 - t / 234.5) * (t / (257.14 + t))); }

        [Fact]
        public void PayoffWeightAndRHFlowrateCalculators_GiveTheirFormulasValues()
        {
            Open();
            // Station saved: 840 hPa, 20 C, 40 %.
            ShowTab("balloonTabPage");
            Field<ComboBox>(form, "balloonFillGasComboBox").SelectedIndex = 0;
            Type("balloonWeightTextBox", "600");
            Type("otherWeightWhileFillingTextBox", "200");
            Type("payloadWeightTextBox", "1000");
            Type("liftPercentageTextBox", "35");
            Assert.Empty(Click("calculatePayoffWeightButton"));

            // Ideal gases (g/m^3): moist air of dry air and vapour partial pressures, helium at the
            // station. Lift f = (V rhoAir - V rhoGas - M) / (M + V rhoGas), with M balloon and
            // payload; the gas just lifts balloon, other weight and payoff while filling.
            double rt = 8.314462618 * 293.15, e = 0.40 * Buck(20.0) * 100, p = 840.0 * 100;
            double rhoAir = ((p - e) * 28.9647 + e * 18.01528) / rt, rhoGas = p * 4.002602 / rt;
            double volume = 1600 * 1.35 / (rhoAir - 1.35 * rhoGas);
            double payoff = volume * (rhoAir - rhoGas) - 600 - 200;
            Assert.InRange(double.Parse(Text("fillingPayoffWeightTextBox")), payoff - 0.2, payoff + 0.2);

            ShowTab("ozoneTabPage");
            Type("pumpTempDuringFlowrateMeasTextBox", "30");
            Type("ozoneLabTemperatureTextBox", "20");
            Type("samplingHumidityDuringFlowrateMeasTextBox", "40");
            Type("labPressureDuringFlowrateMeasTextBox", "1000");
            Assert.Empty(Click("calculateFlowrateButton"));

            // Pump air warmed from 20 to 30 C expands; the dry part of lab air at 40 % carries less vapour.
            double expected = 100 * ((1 - 0.40) * Buck(20.0) / 1000 - (30.0 - 20.0) / 293.15);
            Assert.InRange(double.Parse(Text("ozoneRHFlowrateCorrectionTextBox")), expected - 0.01, expected + 0.01);
        }

        [Fact]
        public void PluginList_ShowsTheLoadedPluginsAndTheChosenOnesConfigPanelOnTheOtherTab()
        {
            File.Delete("pluginOrder.xml");
            Open();
            CheckedListBox plugins = Field<CheckedListBox>(form, "instrumentPluginsCheckedListBox");
            Assert.Equal(XDocument.Load("pluginDefaults/pluginOrder.xml").Descendants("plugin").Select(p => p.Value),
                plugins.Items.Cast<PluginBase>().Select(p => p.GetType().Name));

            Panel panel = Field<Panel>(form, "instrumentPluginsConfigPanel");
            ShowTab("otherInstrumentsTabPage");
            Assert.Same(((PluginBase)plugins.Items[0]).GetConfigPanel(), panel.Controls.Cast<Control>().Single());

            PluginBase chosen = (PluginBase)plugins.Items[6];
            plugins.SelectedIndex = 6;
            Assert.Same(chosen.GetConfigPanel(), panel.Controls.Cast<Control>().Single());
            Assert.True(panel.Visible);
            Assert.Equal(chosen.InstrumentDescription, Text("pluginDescriptionRichTextBox"));
        }
    }
}
