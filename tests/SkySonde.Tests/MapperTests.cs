using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.WindowsForms;
using SkySonde_Client;
using SkySonde_Client.Properties;
using Xunit;
using ZedGraph;

namespace SkySonde.Tests
{
    /// <summary>
    /// The map windows as the main window drives them: shown from the menu, fed each good GPS fix
    /// (AddData, then wind direction, heading and elevation angle), then given the landing
    /// prediction, and shut down with the program.
    /// </summary>
    public class MapperTests : IDisposable
    {
        Mapper mapper;
        MapperSouthPole southPole;

        public MapperTests()
        {
            TestFlight.Configure(null, Path.GetTempPath());
        }

        public void Dispose()
        {
            mapper?.ActuallyCloseBeforeProgramShutdown();
            mapper?.Dispose();
            southPole?.Close();
            southPole?.Dispose();
            TestFlight.CloseWindows();
        }

        /// <summary>A private field, or (with argument types) the result of a private method.</summary>
        static T Private<T>(object o, string name, Type[] types = null, params object[] args)
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            if (types == null)
                return (T)o.GetType().GetField(name, flags).GetValue(o);
            return (T)o.GetType().GetMethod(name, flags, null, types, null).Invoke(o, args);
        }

        static PointLatLng P(double lat, double lon) { return new PointLatLng(lat, lon); }

        GMapControl Map { get { return Private<GMapControl>(mapper, "gMapControl1"); } }

        /// <summary>Where the control draws the point, in its local pixels.</summary>
        PointF Local(PointLatLng point) { return Private<PointF>(Map, "ToLocal", new[] { typeof(PointLatLng) }, point); }

        Mapper ShowMapper()
        {
            mapper = new Mapper();
            mapper.Show();
            Assert.True(TestFlight.WaitFor(() => mapper.Visible));
            return mapper;
        }

        /// <summary>One good fix, passed on as MainClientForm does.</summary>
        void Fix(double lat, double lon, double altitude)
        {
            mapper.AddData(lat, lon, altitude, true);
            mapper.SetWindDirection(250.0);
            mapper.SetBalloonHeading(60.0);
            mapper.SetBalloonElevationAngle(35.0);
            Application.DoEvents();
        }

        [Fact]
        public void Track_MakesTheAscentRouteAndMovesTheBalloonMarker_ZeroAndNaNFixesIgnored()
        {
            ShowMapper();
            PointLatLng[] fixes = { P(40.0, -105.0), P(40.003, -104.995), P(40.007, -104.988), P(40.012, -104.98) };
            for (int i = 0; i < fixes.Length; i++)
                Fix(fixes[i].Lat, fixes[i].Lng, 1600 + 100 * i);
            // Near the station altitude, so each would be added if it were not rejected.
            Fix(0.0, 0.0, 2000);
            Fix(double.NaN, -104.97, 2000);
            Fix(40.013, double.NaN, 2000);

            Assert.Equal(fixes, Private<GMapRoute>(mapper, "ascentRoute").Points);
            Assert.Empty(Private<GMapRoute>(mapper, "descentRoute").Points);
            GMapMarker balloon = Private<GMapMarker>(mapper, "currentPositionMarker");
            Assert.True(balloon.IsVisible);
            Assert.Equal(fixes.Last(), balloon.Position);
            Assert.Equal("40.01200, -104.98000", Private<TextBox>(mapper, "balloonPositionTextBox").Text);
            Assert.Equal("1900.0 [m]", Private<TextBox>(mapper, "balloonAltitudeTextBox").Text);
        }

        [Fact]
        public void PredictedLanding_ShowsItsMarkerAndText_AndTheMapFitsTrackAndPrediction()
        {
            ShowMapper();
            PointLatLng turn = P(40.3, -104.8), landing = P(40.123456, -104.5);
            var ascent = new List<(double, double, double)> { (40.0, -105.0, 1600), (40.3, -104.8, 30000) };
            var descent = new List<(double, double, double)> { (40.3, -104.8, 30000), (40.123456, -104.5, 1600) };
            PointLatLng[] fixes = { P(40.0, -105.0), P(40.02, -104.97), P(40.05, -104.93) };
            foreach (PointLatLng fix in fixes)
            {
                // Each cycle of MainClientForm: the fix, then the prediction the predictor holds.
                Fix(fix.Lat, fix.Lng, 1700);
                mapper.DrawPredictedTurnAndLandingPoints(true, turn.Lat, turn.Lng, landing.Lat, landing.Lng, 87.26f);
                mapper.DrawPredictedLandingTrajectories(ascent, descent);
            }

            GMapMarker landingMarker = Private<GMapMarker>(mapper, "predictedLandingMarker");
            Assert.True(landingMarker.IsVisible);
            Assert.Equal(landing, landingMarker.Position);
            Assert.Equal("Predicted Landing", landingMarker.ToolTipText);
            Assert.Equal("40.12346, -104.50000 (87.3% Actual)", Private<TextBox>(mapper, "predictionPositionTextBox").Text);
            GMapMarker turnMarker = Private<GMapMarker>(mapper, "predictedTurnMarker");
            Assert.True(turnMarker.IsVisible);
            Assert.Equal(turn, turnMarker.Position);
            Assert.Equal(new[] { P(40.0, -105.0), turn }, Private<GMapRoute>(mapper, "predictedTrajAscentRoute").Points);
            Assert.Equal(new[] { turn, landing }, Private<GMapRoute>(mapper, "predictedTrajDescentRoute").Points);

            // The last fix fitted the view to the track and the prediction drawn the cycle before:
            // all of it is inside the control, and at the tightest whole zoom that holds it, so it
            // spans more than half the width or the height.
            Size client = Map.ClientSize;
            PointF[] drawn = fixes.Concat(new[] { turn, landing }).Select(Local).ToArray();
            foreach (PointF p in drawn)
            {
                Assert.InRange(p.X, -0.01f, client.Width + 0.01f);
                Assert.InRange(p.Y, -0.01f, client.Height + 0.01f);
            }
            float spanX = drawn.Max(p => p.X) - drawn.Min(p => p.X), spanY = drawn.Max(p => p.Y) - drawn.Min(p => p.Y);
            Assert.True(spanX > client.Width / 2 || spanY > client.Height / 2, "zoomed out too far: " + Map.Zoom);
        }

        [Fact]
        public void CursorReadOut_GivesTheLatLonDrawnUnderTheMouse()
        {
            ShowMapper();
            // A small drift on the pad, so the fitted zoom shows far finer steps than the 5 decimals
            // of the read-out.
            PointLatLng[] fixes = { P(40.01234, -105.00321), P(40.0125, -105.0029), P(40.01262, -105.00265) };
            foreach (PointLatLng fix in fixes)
                Fix(fix.Lat, fix.Lng, 1600);

            // The first fix is a corner of the fitted track, well away from the centre.
            PointF at = Local(fixes[0]);
            MouseEventArgs move = new MouseEventArgs(MouseButtons.None, 0, (int)Math.Round(at.X), (int)Math.Round(at.Y), 0);
            Private<object>(Map, "OnMouseMove", new[] { typeof(MouseEventArgs) }, move);

            Assert.Equal("40.01234, -105.00321", Private<TextBox>(mapper, "cursorPositionTextBox").Text);
        }

        [Fact]
        public void SouthPoleMap_PlacesAFixAtItsDistanceAndBearingFromThePole()
        {
            // MainClientForm opens this map instead of the other for a station at -80 or further south.
            Settings.Default.stationLatitude = -89.99;
            Settings.Default.stationLongitude = 0.0;
            Settings.Default.stationAltitude = 2835;
            southPole = new MapperSouthPole();
            southPole.Show();
            southPole.AddData(-89.0, 120.0, 2900, true);
            southPole.SetWindDirection(250.0);
            southPole.SetBalloonHeading(120.0);
            southPole.SetBalloonElevationAngle(10.0);
            Application.DoEvents();

            GraphPane pane = Private<ZedGraphControl>(southPole, "zedGraphControl1").GraphPane;
            PointPair plotted = pane.CurveList["ascent"].Points[0];

            // Independently: the great-circle (haversine) distance from the pole on a sphere of mean
            // radius 6371 km (the map's own radius is 6356.8 km, hence 0.5 %), and the polar grid's
            // bearing as in EPSG:3031: longitude 0 straight up, 90 E to the right.
            double rad = Math.PI / 180.0, lat1 = -90.0 * rad, lat2 = -89.0 * rad, dLon = 120.0 * rad;
            double h = Math.Pow(Math.Sin((lat2 - lat1) / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(dLon / 2), 2);
            double km = 2 * 6371.0 * Math.Asin(Math.Sqrt(h));
            Assert.InRange(Math.Sqrt(plotted.X * plotted.X + plotted.Y * plotted.Y), km * 0.995, km * 1.005);
            Assert.Equal(120.0, Math.Atan2(plotted.X, plotted.Y) / rad, 6);

            // The track is drawn over the map images: the fix shows red.
            using (Bitmap drawn = pane.GetImage())
            {
                PointF at = pane.GeneralTransform(plotted.X, plotted.Y, CoordType.AxisXYScale);
                Assert.Equal(Color.Red.ToArgb(), drawn.GetPixel((int)(at.X - pane.Rect.Left), (int)(at.Y - pane.Rect.Top)).ToArgb());
            }

            // Closed by the user it only hides; leaving the program closes it.
            southPole.Close();
            Assert.False(southPole.IsDisposed || southPole.Visible);
            var exit = new FormClosingEventArgs(CloseReason.ApplicationExitCall, false);
            Private<object>(southPole, "OnFormClosing", new[] { typeof(FormClosingEventArgs) }, exit);
            Assert.False(exit.Cancel);
        }
    }
}
