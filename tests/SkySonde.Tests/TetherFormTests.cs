/*
 * Drives the tether processing form the way a user would, by calling its private handlers and
 * reading its private controls through reflection on a form that is opened and shown by the test
 * itself. Open must run first: it configures settings, shows the form and starts a timer that
 * records and dismisses every message box. The happy-path test loads a RAW file, sets start and
 * end markers, fills the station and ozone fields and checks the cut RAW file and the CSV. The
 * refusal test checks that processing is refused without a file and without markers, and that no
 * output folder is created.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SkySonde_Client;
using SkySonde_Client.Properties;
using Xunit;
using ZedGraph;
using Label = System.Windows.Forms.Label;

namespace SkySonde.Tests
{
    /// <summary>
    /// The tether processing form through its own handlers: a RAW file dropped on it, markers
    /// set on the graph with Ctrl and Alt clicks, and the process button.
    /// </summary>
    public class TetherFormTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder and message
        /// list.
        /// </summary>
        readonly string folder = TestFlight.NewFolder();
        readonly List<string> messages = new List<string>();
        Timer messageBoxCloser;
        TetherBatchProcessingForm form;

        /// <summary>Opens the form; windows and timers are made on the test's own thread, which pumps them.</summary>
        void Open()
        {
            // The last session of the program was live, with an ozonesonde attached.
            TestFlight.Configure(null, folder);
            Settings.Default.hygrometerAttached = false;
            form = new TetherBatchProcessingForm();
            form.Show();
            messageBoxCloser = new Timer { Interval = 100 };
            // A refusal is shown in a message box: its text is kept and the box closed.
            messageBoxCloser.Tick += (s, e) =>
            {
                // The list is copied first because clicking a box closes it, which changes the
                // collection of open forms.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name.Contains("MessageBox")).ToList())
                {
                    messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    // BeginInvoke defers the click until after this tick returns, so the box
                    // closes outside the enumeration.
                    box.BeginInvoke(new Action(box.Controls.OfType<Button>().First().PerformClick));
                }
            };
            messageBoxCloser.Start();
        }

        public void Dispose()
        {
            // The null checks let disposal pass for a test that failed before Open finished.
            messageBoxCloser?.Stop();
            form?.Dispose();
            TestFlight.CloseWindows();
        }

        T Field<T>(string name)
        {
            // GetField returns null for a misspelled name, so this line then throws.
            return (T)typeof(TetherBatchProcessingForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        void Handler(string name, params object[] args)
        {
            // An exception inside the handler reaches the test wrapped in a
            // TargetInvocationException.
            typeof(TetherBatchProcessingForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        void ClickProcess()
        {
            int before = messages.Count;
            Field<Button>("processSingleTetherButton").PerformClick();
            // Returns once a new message box has been recorded or the wait runs out; it does not
            // assert, so callers check messages.Last().
            TestFlight.WaitFor(() => messages.Count > before, 3000);
        }

        void DropRaw(string path)
        {
            // The form itself is passed as the sender, and the data object carries one path in the
            // file-drop format.
            Handler("TetherBatchProcessingForm_DragDrop", form, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        /// <summary>
        /// Zooms the graph onto the balloon samples and clicks at one with the key held that sets
        /// a marker.
        /// </summary>
        void SetMarker(Keys key, int sample)
        {
            ZedGraphControl graph = Field<ZedGraphControl>("zedGraphControl1");
            PointPairList samples = Field<PointPairList>("balloonPressureDataPointPairList");
            // Zooming onto the samples keeps the chosen point inside the plotted area before it is
            // converted to pixels.
            graph.GraphPane.XAxis.Scale.Min = samples.First().X;
            graph.GraphPane.XAxis.Scale.Max = samples.Last().X;
            // AxisChange recomputes the scale, so GeneralTransform uses the new range.
            graph.AxisChange();
            PointPair point = samples[sample];
            PointF pixel = graph.GraphPane.GeneralTransform(point.X, point.Y, CoordType.AxisXYScale);
            Handler("zedGraphControl1_KeyDown", graph, new KeyEventArgs(key));
            Handler("zedGraphControl1_MouseDownEvent", graph, new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(pixel.X), (int)Math.Round(pixel.Y), 0));
            // Releasing the key clears the modifier, so the next marker does not inherit it.
            Handler("zedGraphControl1_KeyUp", graph, new KeyEventArgs(Keys.None));
        }

        [Fact]
        public void LoadedRawFile_CutBetweenTheMarkers_IsProcessedIntoTheOutputFolder()
        {
            Open();
            DropRaw(TestFlight.WriteRaw(folder, TestFlight.RawLines(30)));
            Assert.Equal("testflight.raw", Field<Label>("rawFilenameLabel").Text);
            Assert.Equal(30, Field<PointPairList>("balloonPressureDataPointPairList").Count);
            Assert.Equal(30, Field<PointPairList>("balloonTemperatureDataPointPairList").Count);
            Assert.Equal(TestFlight.StationPressure, Field<PointPairList>("balloonPressureDataPointPairList")[0].Y, 2);

            // Ctrl sets the start marker at sample 5 and Alt sets the end marker at sample 25; the
            // asserts below show these become 12:00:05 and 12:00:25.
            SetMarker(Keys.Control | Keys.ControlKey, 5);
            SetMarker(Keys.Alt | Keys.Menu, 25);
            Field<TextBox>("flightNameTextBox").Text = "tether1";
            Field<TextBox>("stationLatitudeTextBox").Text = "40.0";
            Field<TextBox>("stationLongitudeTextBox").Text = "-105.0";
            Field<TextBox>("stationAltitudeTextBox").Text = "1600";
            Field<TextBox>("ozoneCellBackgroundTextBox").Text = "0.05";
            Field<TextBox>("ozonePumpFlowrateTextBox").Text = "28.5";
            Field<TextBox>("ozoneRHCorrectionTextBox").Text = "2";
            Field<RadioButton>("firstIMetRadioButton").Checked = true;
            // Success shows no message box, so this click does not go through ClickProcess; the
            // test waits for the progress label instead.
            Field<Button>("processSingleTetherButton").PerformClick();
            // Any recorded refusal text becomes the failure message.
            Assert.True(TestFlight.WaitFor(() => Field<Label>("progressLabel").Text == "Progress: finished processing tether1"), string.Join("\n", messages));

            string output = folder + Settings.Default.outputSubdirectory;
            // The subdirectory name is built from the flight name and the date and hour of the
            // data.
            Assert.Equal("tether1_20260601_12" + Path.DirectorySeparatorChar, Settings.Default.outputSubdirectory);
            string[] cut = File.ReadAllLines(output + Settings.Default.outputFileRAW);
            Assert.StartsWith("2026/06/01, 12:00:05.000", cut.First());
            Assert.StartsWith("2026/06/01, 12:00:25.000", cut.Last());
            var (header, rows) = TestFlight.ReadCsv(output + Settings.Default.outputFileCSV);
            Assert.Equal(20, rows.Count);
            Assert.All(rows, row => Assert.Equal(header.Length, row.Length));
            // Each ozone packet of the cut file: 2.0 uA, pump at 30.0 C; the pump efficiency near
            // the ground is within 0.2 % of 1.
            int column = Array.FindIndex(header, h => h.StartsWith("O3 partial pressure"));
            // Traced: 0.00043085 × 1.95 × 303.15 × 28.5 × 1.02 ≈ 7.404. Here 1.95 is the 2.0 uA
            // current minus the 0.05 background, 303.15 is 30 °C in kelvin, 28.5 is the flowrate
            // box and 1.02 is the RH correction of 2.
            double expected = 0.00043085 * (2.0 - 0.05) * (30.0 + 273.15) * 28.5 * 1.02;
            Assert.All(rows, row => Assert.InRange(double.Parse(row[column]), expected * 0.998, expected * 1.002));
        }

        [Fact]
        public void ProcessingWithoutRawFileOrMarkers_IsRefused()
        {
            Open();
            ClickProcess();
            Assert.Contains("No raw file loaded", messages.Last());

            DropRaw(TestFlight.WriteRaw(folder, TestFlight.RawLines(10)));
            ClickProcess();
            Assert.Contains("You need to set the start/end markers first", messages.Last());
            // A refused run must leave no output folder behind.
            Assert.False(Directory.Exists(folder + "tether1_20260601_12"));
        }
    }
}
