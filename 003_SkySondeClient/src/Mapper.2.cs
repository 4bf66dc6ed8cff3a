/*
 * Shows a balloon's live track on a GMap.NET map, along with readouts for position, altitude, wind
 * direction, heading and elevation angle. The constructor builds one overlay that holds a hidden
 * landing marker and two empty routes, red for ascent and purple for descent. AddData appends
 * fixes to one route, rescales or repaints the map and refreshes the text boxes, while
 * DrawLatLonPoint moves the landing marker and makes it visible. Each valid fix also restarts a
 * 300 ms timer; a paint handler uses it to draw the GPS indicator filled or hollow. When the user
 * closes the form it is only hidden, so the track survives between showings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;

namespace SkySonde_Client
{
    public partial class Mapper : Form
    {
        /// <summary>
        /// The single overlay shared by the marker and both routes; AddData uses its Id to get the
        /// bounds for auto-scaling.
        /// </summary>
        private GMapOverlay gMapOverlay;
        private GMapRoute ascentRoute;
        private GMapRoute descentRoute;
        private GMapMarker predictedLandingMarker;

        /// <summary>
        /// This timer and gpsReceived drive the GPS indicator together: AddData sets the flag, the
        /// timer's tick clears it, and the paint handler reads it.
        /// </summary>
        private Timer statusClearingTimerGPS;
        private bool gpsReceived = false;

        /// <summary>
        /// The last point actually appended to a route, used to measure how far the next fix has
        /// moved; both start at 0,0, so the first distance is measured from that point.
        /// </summary>
        private double prevLat = 0.0;
        private double prevLon = 0.0;

        public Mapper()
        {
            InitializeComponent();

            // Dns.GetHostEntry throws when the name can't be resolved, so a failed lookup switches
            // tile loading to the local cache and marks the title accordingly.
            try
            {
                Dns.GetHostEntry("www.google.com");
                gMapControl1.Manager.Mode = AccessMode.ServerAndCache;
            }
            catch
            {
                gMapControl1.Manager.Mode = AccessMode.CacheOnly;
                this.Text = "Mapper - Offline Cached-Only Mode";
            }

            // choose your provider here
            gMapControl1.MapProvider = GoogleMapProvider.Instance;
            // These limits replace the designer's 2/2 and are the bounds the zoom buttons clamp
            // to.
            gMapControl1.MinZoom = 2;
            gMapControl1.MaxZoom = 25;
            gMapControl1.Zoom = 12;
            gMapControl1.DragButton = MouseButtons.Left;

            //Add trajectory map:
            gMapOverlay = new GMapOverlay(gMapControl1, "trajectory");
            gMapControl1.Overlays.Add(gMapOverlay);
            gMapOverlay.Markers.Clear();
            gMapOverlay.Routes.Clear();

            //Predicted landing position:
            predictedLandingMarker = new GMapMarkerGoogleGreen(new PointLatLng(0, 0));
            // The marker starts at 0,0 and stays hidden until DrawLatLonPoint supplies a real
            // position.
            predictedLandingMarker.ToolTipMode = MarkerTooltipMode.OnMouseOver;
            predictedLandingMarker.ToolTipText = "Predicted Landing";
            predictedLandingMarker.IsVisible = false;
            gMapOverlay.Markers.Add(predictedLandingMarker);

            //Balloon trajectories:
            List<PointLatLng> points = new List<PointLatLng>();
            // Routes start empty; AddData appends to their Points lists and then asks the control
            // to recompute their screen positions.
            ascentRoute = new GMapRoute(points, "ascent");
            ascentRoute.Stroke.Color = Color.Red;
            gMapOverlay.Routes.Add(ascentRoute);
            List<PointLatLng> points2 = new List<PointLatLng>();
            descentRoute = new GMapRoute(points2, "descent");
            descentRoute.Stroke.Color = Color.Purple;
            gMapOverlay.Routes.Add(descentRoute);

            directionCompass.SetClearColor(angleViewingPanel.BackColor);
            headingCompass.SetClearColor(angleViewingPanel.BackColor);
            elevationAngleControl.SetClearColor(angleViewingPanel.BackColor);

            //Initialize GPS clearing timer:
            statusClearingTimerGPS = new Timer();
            // If 300 ms pass without a new fix, the GPS indicator is cleared.
            statusClearingTimerGPS.Interval = 300;
            statusClearingTimerGPS.Tick += new EventHandler(StatusClearingTimeoutGPS);

            gMapControl1.Focus();

        }

        // Draw landing predictions:
        public void DrawLatLonPoint(double lat, double lon)
        {
            this.predictedLandingMarker.Position = new PointLatLng(lat, lon);
            this.predictedLandingMarker.IsVisible = true;

            // Five decimal places, e.g. 47.123456 shows as "47.12346".
            this.predictionPositionTextBox.Text = string.Format("{0:0.00000}, {1:0.00000}", lat, lon);

            this.gMapControl1.Update();
        }

        // Draw Balloon's position:
        public void AddData(double lat, double lon, double altitude, bool inAscent)
        {
            // NaN in any value, or a latitude or longitude outside ±90 or ±180, drops the fix
            // entirely, so the route, the readouts and the GPS indicator all stay unchanged.
            if (double.IsNaN(lat) || double.IsNaN(lon) || double.IsNaN(altitude))
            {
                return;
            }

            if (lat < -90 || lat > 90)
            {
                return;
            }

            if (lon < -180 || lon > 180)
            {
                return;
            }

            double deltaD = ExtraCalculations.DistanceBetweenLatLonPoints(lat, lon, prevLat, prevLon);
            // A fix is appended only near the ground, within 3000 of the configured station
            // altitude, or once it has moved more than 0.06, in the units ExtraCalculations
            // returns, from the last appended point. E.g. with station 200 and altitude 12000 the
            // gap of 11800 fails the first test, so the point is kept only if deltaD exceeds 0.06;
            // below 3200 every fix is kept.
            if (Math.Abs(altitude - Properties.Settings.Default.stationAltitude) < 3000 || Math.Abs(deltaD) > 0.06)
            {
                if (inAscent)
                {
                    ascentRoute.Points.Add(new PointLatLng(lat, lon));
                    gMapControl1.UpdateRouteLocalPosition(ascentRoute);
                }
                else
                {
                    descentRoute.Points.Add(new PointLatLng(lat, lon));
                    gMapControl1.UpdateRouteLocalPosition(descentRoute);
                }


                if (autoScaleCheckBox.Checked)
                {
                    // The bounds of the overlay's markers and routes are merged into one
                    // rectangle, taking the larger top and right and the smaller bottom and left,
                    // so the view fits both the track and the marker; if either bound is missing,
                    // the control zooms and centres on the routes alone.
                    RectLatLng? rectOverlay = gMapControl1.GetRectOfAllMarkers(this.gMapOverlay.Id);
                    RectLatLng? rectAsc = gMapControl1.GetRectOfAllRoutes(this.gMapOverlay.Id);

                    if (rectOverlay.HasValue && rectAsc.HasValue)
                    {
                        double top = rectAsc.Value.Top;
                        double right = rectAsc.Value.Right;
                        double bottom = rectAsc.Value.Bottom;
                        double left = rectAsc.Value.Left;

                        if (rectOverlay.Value.Top > rectAsc.Value.Top)
                        {
                            top = rectOverlay.Value.Top;
                        }
                        if (rectOverlay.Value.Right > rectAsc.Value.Right)
                        {
                            right = rectOverlay.Value.Right;
                        }
                        if (rectOverlay.Value.Bottom < rectAsc.Value.Bottom)
                        {
                            bottom = rectOverlay.Value.Bottom;
                        }
                        if (rectOverlay.Value.Left < rectAsc.Value.Left)
                        {
                            left = rectOverlay.Value.Left;
                        }

                        RectLatLng newRect = RectLatLng.FromLTRB(left, top, right, bottom);
                        gMapControl1.SetZoomToFitRect(newRect);
                    }
                    else
                    {
                        gMapControl1.ZoomAndCenterRoutes(this.gMapOverlay.Id);
                    }
                }
                else
                {
                    // With auto-scale off, the view stays where the user left it and is only
                    // repainted.
                    gMapControl1.Invalidate();
                }

                // Zoom is a double; e.g. 12.6 is rounded to 13 before the integer format is
                // applied.
                this.mapZoomLevelLabel.Text = string.Format("Zoom Level: {0:d}", (int)Math.Round(gMapControl1.Zoom, 0));

                // Update forces an immediate repaint, which is skipped while the form is hidden.
                if (this.Visible)
                {
                    gMapControl1.Update();
                }
                // The previous position advances only for appended points, so small steps add up
                // until together they pass the distance threshold.
                prevLat = lat;
                prevLon = lon;
            }

            // The readouts update for every valid fix, including fixes that were not added to a
            // route.
            balloonPositionTextBox.Text = string.Format("{0:0.00000}, {1:0.00000}", lat, lon);

            balloonAltitudeTextBox.Text = string.Format("{0:0.0} [m]", altitude);

            //Update GPS LED
            statusClearingTimerGPS.Stop();
            statusClearingTimerGPS.Start();
            gpsReceived = true;
            this.gpsStatusPictureBox.Invalidate();

            return;
        }

        /// <summary>
        /// As a Windows Forms timer tick this runs on the UI thread; invalidating makes the picture
        /// box repaint as a hollow circle.
        /// </summary>
        void StatusClearingTimeoutGPS(object obj, EventArgs args)
        {
            statusClearingTimerGPS.Stop();
            gpsReceived = false;
            this.gpsStatusPictureBox.Invalidate();
        }


        //Displays wind direction from ground station
        public void SetWindDirection(double direction)
        {
            // NaN changes only the label and leaves the compass at its previous angle; the same
            // holds for the heading and elevation methods below.
            if (double.IsNaN(direction))
            {
                directionLabel.Text = "Wind Dir: n/a";
                return;
            }

            directionLabel.Text = string.Format("Wind Dir.: {0:0.0}", direction);
            directionCompass.SetDirectionDegrees(direction);
        }


        public void SetBalloonHeading(double heading)
        {
            if (double.IsNaN(heading))
            {
                headingLabel.Text = "Heading: n/a";
                return;
            }

            headingLabel.Text = string.Format("Heading: {0:0.0}", heading);
            headingCompass.SetDirectionDegrees(heading);
        }

        public void SetBalloonElevationAngle(double elevationAngleDeg)
        {
            if (double.IsNaN(elevationAngleDeg))
            {
                elevAngleLabel.Text = "Elev. Angle: n/a";
                return;
            }

            elevAngleLabel.Text = string.Format("Elev. Angle: {0:0.0}", elevationAngleDeg);
            elevationAngleControl.SetDirectionDegrees(elevationAngleDeg);
        }

        private void Mapper_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling a user's close keeps the form and its routes alive, so AddData can keep
            // adding to them and the window can be shown again.
            if (e.CloseReason != CloseReason.UserClosing) return;
            this.Hide();
            // Other close reasons, such as the owner form closing or the application shutting
            // down, are not cancelled.
            e.Cancel = true;
        }

        private void mapProviderComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Matches on the displayed text, so these strings must stay identical to the combo box
            // items set in the designer; text that matches no case keeps the current provider.
            switch (mapProviderComboBox.Text)
            {
                case "Google Maps":
                    gMapControl1.MapProvider = GoogleMapProvider.Instance;
                    break;
                case "Google Terrain":
                    gMapControl1.MapProvider = GoogleTerrainMapProvider.Instance;
                    break;
                case "Bing Maps":
                    gMapControl1.MapProvider = BingMapProvider.Instance;
                    break;
                case "Bing Satellite":
                    gMapControl1.MapProvider = BingSatelliteMapProvider.Instance;
                    break;
                case "Bing Hybrid":
                    gMapControl1.MapProvider = BingHybridMapProvider.Instance;
                    break;
                case "Open Street Map":
                    gMapControl1.MapProvider = OpenStreetMapProvider.Instance;
                    break;
            }

            this.gMapControl1.Update();
        }

        private void gMapControl1_MouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(e);
            //Cursor Lat, Lon update:
            PointLatLng p = this.gMapControl1.FromLocalToLatLng(e.X, e.Y);
            this.cursorPositionTextBox.Text = string.Format("{0:0.00000}, {1:0.00000}", p.Lat, p.Lng);
        }

        private void gMapControl1_MouseLeave(object sender, EventArgs e)
        {
            //clear Cursor Lat, Lon display
            this.cursorPositionTextBox.Clear();
        }

        private void gpsStatusPictureBox_Paint(object sender, PaintEventArgs e)
        {
            Brush brush = Brushes.Black;
            Pen pen = Pens.Black;

            // A filled 24-pixel circle means a fix arrived within the last timer interval; an
            // outline means none did.
            if (gpsReceived)
            {
                e.Graphics.FillEllipse(brush, new Rectangle(0, 0, 24, 24));
            }
            else
            {
                e.Graphics.DrawEllipse(pen, new Rectangle(0, 0, 24, 24));
            }
        }


        private void zoomOutButton_Click(object sender, EventArgs e)
        {
            // Zoom steps down one level and is clamped to MinZoom, which the constructor sets to
            // 2.
            gMapControl1.Zoom--;
            if (gMapControl1.Zoom < gMapControl1.MinZoom)
            {
                gMapControl1.Zoom = gMapControl1.MinZoom;
            }
        }

        private void zoomInButton_Click(object sender, EventArgs e)
        {
            // Zoom steps up one level and is clamped to MaxZoom, which the constructor sets to 25.
            gMapControl1.Zoom++;
            if (gMapControl1.Zoom > gMapControl1.MaxZoom)
            {
                gMapControl1.Zoom = gMapControl1.MaxZoom;
            }
        }
    }
}
