/*
 * Plots a sonde's flight on a GMap.NET map and shows its latest position, altitude and angles. The
 * constructor chooses online or cache-only tile access, then builds one overlay holding three
 * hidden markers and four empty routes, which later calls change in place. AddData filters each
 * fix, may append it to the ascent or descent route, may refit the view, then moves the
 * current-position marker and restarts a 300 ms timer whose tick clears the GPS indicator drawn by
 * the paint handler. The two prediction methods fill the turn and landing markers and the dashed
 * predicted routes unless the prediction checkbox has turned them off. A user's close only hides
 * the window, and ActuallyCloseBeforeProgramShutdown is the way to close it for real.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using GMap.NET.WindowsForms.ToolTips;
using GMap.NET.MapProviders;
using System.Drawing;
using System.Net;

namespace SkySonde_Client
{
	/// <summary>
    /// Sky Sonde Mapper
	/// </summary>
    public partial class Mapper : Form
	{
		/// <summary>
		/// Holds every marker and route; AddData passes its Id to get the rectangles used for
		/// auto-scaling.
		/// </summary>
		private GMapOverlay gMapOverlay;
		/// <summary>
		/// Each accepted fix in AddData adds one point to one of these two routes, chosen by its
		/// inAscent flag.
		/// </summary>
		private GMapRoute ascentRoute;
		private GMapRoute descentRoute;
		/// <summary>
		/// Emptied and rebuilt on each call to DrawPredictedLandingTrajectories.
		/// </summary>
		private GMapRoute predictedTrajAscentRoute;
		private GMapRoute predictedTrajDescentRoute;
		/// <summary>
		/// These markers start hidden at (0, 0) and become visible only once a usable position is
		/// given.
		/// </summary>
		private GMapMarker predictedTurnMarker;
		private GMapMarker predictedLandingMarker;
		private GMapMarker currentPositionMarker;

		/// <summary>
		/// Mirrors the checkbox; while false, both prediction methods return without changing
		/// anything.
		/// </summary>
		private bool showPrediction = true;
		private System.Windows.Forms.Timer statusClearingTimerGPS;
		/// <summary>
		/// Set by each fix and cleared by the timer tick; the paint handler reads it to choose
		/// filled or outlined.
		/// </summary>
		private bool gpsReceived;
		/// <summary>
		/// Last point added to a route, starting at (0, 0); the distance gate in AddData measures
		/// from it.
		/// </summary>
		private double prevLat;
		private double prevLon;

		public Mapper()
		{
			InitializeComponent();

            //-------------------------------------------------------
            // see if we can resolve www.google.com.
            // If we can we're online, and can load maps,
            // if not we'll only do cache-only mode.
            //
            try
            {
                // Any exception from the lookup, not only a lack of network, selects cache-only
                // mode.
                Dns.GetHostEntry("www.google.com");
                gMapControl1.Manager.Mode = AccessMode.ServerAndCache;
            }
            catch
            {
                gMapControl1.Manager.Mode = AccessMode.CacheOnly;
                this.Text = "Mapper - Offline Cached-Only Mode";
            }

            //-------------------------------------------------------
            // set the map
            //
            gMapControl1.MapProvider = GoogleMapProvider.Instance;
            // The designer leaves both limits at 2, so these lines are what allow zooming; the
            // zoom buttons clamp to the same limits.
            gMapControl1.MinZoom = 2;
            gMapControl1.MaxZoom = 25;
            gMapControl1.Zoom = 12;

            // set map drag with left button
            gMapControl1.DragButton = MouseButtons.Left;

			//-------------------------------------------------------
            // Set up map overlays, markers and routes.
            //
			gMapOverlay = new GMapOverlay("trajectory");
			gMapControl1.Overlays.Add(gMapOverlay);		// add it first, thus below the path routes

			gMapOverlay.Markers.Clear();
			gMapOverlay.Routes.Clear();

			// Position (0, 0) is only a placeholder; the other methods reject an exact (0, 0) as
			// having no fix.
			predictedTurnMarker = new GMarkerGoogle(new GMap.NET.PointLatLng(0.0, 0.0), GMarkerGoogleType.lightblue_pushpin);
			predictedTurnMarker.ToolTipMode = MarkerTooltipMode.OnMouseOver;
			predictedTurnMarker.ToolTipText = "Predicted Turn";
			predictedTurnMarker.IsVisible = false;
			gMapOverlay.Markers.Add(predictedTurnMarker);

			predictedLandingMarker = new GMarkerGoogle(new GMap.NET.PointLatLng(0.0, 0.0), GMarkerGoogleType.green_pushpin);
			predictedLandingMarker.ToolTipMode = MarkerTooltipMode.OnMouseOver;
			predictedLandingMarker.ToolTipText = "Predicted Landing";
			predictedLandingMarker.IsVisible = false;
			gMapOverlay.Markers.Add(predictedLandingMarker);

			currentPositionMarker = new GMarkerGoogle(new GMap.NET.PointLatLng(0.0, 0.0), GMarkerGoogleType.blue_dot);
			currentPositionMarker.ToolTipMode = MarkerTooltipMode.OnMouseOver;
			currentPositionMarker.ToolTipText = "Current Position";
			currentPositionMarker.IsVisible = false;
			gMapOverlay.Markers.Add(currentPositionMarker);

			List<PointLatLng> points1 = new List<PointLatLng>();
			ascentRoute = new GMapRoute(points1, "ascent");
			ascentRoute.Stroke = new System.Drawing.Pen(System.Drawing.Color.Red);
			ascentRoute.Stroke.Width = 4.0f;
			gMapOverlay.Routes.Add(ascentRoute);

			List<PointLatLng> points2 = new List<PointLatLng>();
			descentRoute = new GMapRoute(points2, "descent");
			descentRoute.Stroke = new System.Drawing.Pen(System.Drawing.Color.Purple);
			descentRoute.Stroke.Width = 4.0f;
			gMapOverlay.Routes.Add(descentRoute);

			List<PointLatLng> points3 = new List<PointLatLng>();
			predictedTrajAscentRoute = new GMapRoute(points3, "predicted trajectory ascent");
			// Predicted routes are dashed and thinner, so they can be told apart from the red and
			// purple flown routes.
			predictedTrajAscentRoute.Stroke = new System.Drawing.Pen(System.Drawing.Color.Gray);
			predictedTrajAscentRoute.Stroke.Width = 3.0f;
			predictedTrajAscentRoute.Stroke.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
			gMapOverlay.Routes.Add(predictedTrajAscentRoute);

			List<PointLatLng> points4 = new List<PointLatLng>();
			predictedTrajDescentRoute = new GMapRoute(points4, "predicted trajectory descent");
			predictedTrajDescentRoute.Stroke = new System.Drawing.Pen(System.Drawing.Color.Black);
			predictedTrajDescentRoute.Stroke.Width = 3.0f;
			predictedTrajDescentRoute.Stroke.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
			gMapOverlay.Routes.Add(predictedTrajDescentRoute);
			
			directionCompass.SetClearColor(angleViewingPanel.BackColor);
			headingCompass.SetClearColor(angleViewingPanel.BackColor);
			elevationAngleControl.SetClearColor(angleViewingPanel.BackColor);

			// Not started here; AddData restarts it for each fix, so it only runs after data
			// arrives.
			statusClearingTimerGPS = new System.Windows.Forms.Timer();
			statusClearingTimerGPS.Interval = 300; // clear indicator a few hundred milliseconds after.
			statusClearingTimerGPS.Tick += new EventHandler(StatusClearingTimeoutGPS);

			gMapControl1.ShowCenter = false;

			gMapControl1.Focus();
		}

		/// <summary>
		/// The map is disposed first, so AddData and the zoom buttons then return early on their
		/// IsDisposed checks.
		/// </summary>
		public void ActuallyCloseBeforeProgramShutdown()
		{
			if (!this.gMapControl1.IsDisposed)
			{
				this.gMapControl1.Dispose();
			}

			// Close() called from code also reports CloseReason.UserClosing, so without removing
			// the handler it would hide the form and cancel the close.
			this.FormClosing -= new FormClosingEventHandler(this.Mapper_FormClosing);
			this.Close();
		}

		/// <summary>
		/// An exact (0, 0) or NaN turn returns before the landing is handled, so the landing marker
		/// and text keep their old values too. When showTurn is false, the turn marker is hidden
		/// but the landing is still updated.
		/// </summary>
		public void DrawPredictedTurnAndLandingPoints(bool showTurn, double turnLat, double turnLon, double landingLat, double landingLon, float percentActualWinds)
		{
			if (!this.showPrediction)
				return;

			if (showTurn == true)
			{
				if (double.IsNaN(turnLat) || double.IsNaN(turnLon))
					return;
				if (turnLat == 0 && turnLon == 0)
					return;

				predictedTurnMarker.Position = new PointLatLng(turnLat, turnLon);
				predictedTurnMarker.IsVisible = true;
			}
			else
			{
				predictedTurnMarker.IsVisible = false;
			}

			if (double.IsNaN(landingLat) || double.IsNaN(landingLon))
				return;
			if (landingLat == 0 && landingLon == 0)
				return;

			predictedLandingMarker.Position = new PointLatLng(landingLat, landingLon);
			predictedLandingMarker.IsVisible = true;
			// For landing 45.123456, -75.5 at 80 percent this gives "45.12346, -75.50000 (80.0%
			// Actual)".
			this.predictionPositionTextBox.Text = string.Format("{0:0.00000}, {1:0.00000} ({2:0.0}% Actual)", landingLat, landingLon, percentActualWinds);
		}

		/// <summary>
		/// Both routes are cleared first, so an empty list removes that predicted route. Tuple
		/// names differ from the list's, but tuples match by position, so Lat, Lon and Altitude
		/// bind in order.
		/// </summary>
		public void DrawPredictedLandingTrajectories(List<(double lat, double lon, double altitude)> predictionPointAscentList, List<(double lat, double lon, double altitude)> predictionPointDescentList)
		{
			if (!this.showPrediction)
				return;

			this.predictedTrajAscentRoute.Points.Clear();
			foreach ((double Lat, double Lon, double Altitude) point in predictionPointAscentList)
			{
				this.predictedTrajAscentRoute.Points.Add(new PointLatLng(point.Lat, point.Lon));
				// Recomputes the route's screen positions after each added point so it draws at
				// the current zoom.
				this.gMapControl1.UpdateRouteLocalPosition(this.predictedTrajAscentRoute);
			}
			
			this.predictedTrajDescentRoute.Points.Clear();
			foreach ((double Lat, double Lon, double Altitude) point in predictionPointDescentList)
			{
				predictedTrajDescentRoute.Points.Add(new PointLatLng(point.Lat, point.Lon));
				this.gMapControl1.UpdateRouteLocalPosition(this.predictedTrajDescentRoute);
			}
			
		}

		public void AddData(double lat, double lon, double altitude, bool inAscent)
		{
			if (this.gMapControl1.IsDisposed)
				return;

			//-----------------------------------------
			// do rudimentary test comparing with previous positions
			//
			if (double.IsNaN(lat) || double.IsNaN(lon) || double.IsNaN(altitude))
				return;
			// Fixes outside the valid latitude and longitude ranges are dropped before any state
			// changes.
			if (lat < -90 || lat > 90)
				return;
			if (lon < -180 || lon > 180)
				return;
			if (lat == 0 && lon == 0)
				return;

			// The unit is whatever ExtraCalculations returns; the 0.06 threshold below is in that
			// same unit.
			double lenLast = ExtraCalculations.DistanceBetweenLatLonPoints(lat, lon, this.prevLat, this.prevLon);
            
			// A fix joins the path when within 3000 of the station altitude setting or farther
			// than 0.06 from the last added point. For altitude 5200 and station 300 the gap is
			// 4900, so only the distance test can admit it. Rejected fixes leave prevLat/prevLon
			// alone, so slow drift builds up until it passes 0.06.
			if (Math.Abs(altitude - Properties.Settings.Default.stationAltitude) < 3000 || Math.Abs(lenLast) > 0.06)
			{
				//-------------------------------------
				// add point to the paths
				//
				if (inAscent)
				{
					this.ascentRoute.Points.Add(new PointLatLng(lat, lon));
					this.gMapControl1.UpdateRouteLocalPosition(this.ascentRoute);
				}
				else
				{
					this.descentRoute.Points.Add(new PointLatLng(lat, lon));
					this.gMapControl1.UpdateRouteLocalPosition(this.descentRoute);
				}

				if (this.autoScaleCheckBox.Checked)
				{
					// NOTE: there isn't a coherent mechanism provided in GMap.NET for auto-scaling to
					// everything so this is a best effort. The library provides GetRectOfAllRoutes(),
					// GetRectOfAllMarkers()... But there's no single call for all)

					// get the rect boundaries of the current markers and routes
					RectLatLng? rectMarkers = gMapControl1.GetRectOfAllMarkers(this.gMapOverlay.Id);
					// Either call may return null, and the union below is only built when both
					// return a value.
					RectLatLng? rectRoutes = gMapControl1.GetRectOfAllRoutes(this.gMapOverlay.Id);

					if (rectMarkers != null && rectRoutes != null)
					{
						// first get the new boundaries we want to approximate the best result within the route-only rect
						double tLat = rectRoutes.Value.Top;

						// Top is the north edge, so the larger latitude wins; for routes at 45.2
						// and markers at 45.4 the top becomes 45.4. Right takes the larger
						// longitude, while bottom and left take the smaller.
						if (rectMarkers.Value.Top > rectRoutes.Value.Top)
							tLat = rectMarkers.Value.Top;

						double rLon = rectRoutes.Value.Right;
						if (rectMarkers.Value.Right > rectRoutes.Value.Right)
							rLon = rectMarkers.Value.Right;

						double bLat = rectRoutes.Value.Bottom;
						if (rectMarkers.Value.Bottom < rectRoutes.Value.Bottom)
							bLat = rectMarkers.Value.Bottom;

						double lLon = rectRoutes.Value.Left;
						if (rectMarkers.Value.Left < rectRoutes.Value.Left)
							lLon = rectMarkers.Value.Left;

						// and then build a new rect based on all markers and routes using the new points
						RectLatLng rectLTRB = RectLatLng.FromLTRB(lLon, tLat, rLon, bLat);

						// set the new rectangle to fit the whole lot (calculates a best-fit though)
						gMapControl1.SetZoomToFitRect(rectLTRB);
					}
					else
					{
						// Used when either rectangle is missing; it fits only the routes.
						gMapControl1.ZoomAndCenterRoutes(this.gMapOverlay.Id);
					}
				}
				else
				{
					// Without auto-scale the view stays where it is and is only repainted.
					gMapControl1.Invalidate();
				}

				// Zoom 12.6 rounds to 13, giving "Zoom Level: 13".
				this.mapZoomLevelLabel.Text = string.Format("Zoom Level: {0:d}", (int)Math.Round(gMapControl1.Zoom, 0));
				// Forces an immediate repaint only while the form is shown.
				if (this.Visible)
					this.gMapControl1.Update();

				// Updated only for accepted fixes, which the distance gate depends on.
				this.prevLat = lat;
				this.prevLon = lon;
			}


			//---------------------------------------
			this.currentPositionMarker.Position = new PointLatLng(lat, lon);
			// The marker and text boxes follow every valid fix, even one not added to a route.
			this.currentPositionMarker.IsVisible = true;

			this.balloonPositionTextBox.Text = string.Format("{0:0.00000}, {1:0.00000}", lat, lon);
			this.balloonAltitudeTextBox.Text = string.Format("{0:0.0} [m]", altitude);



			// Restarting keeps the indicator filled while fixes arrive less than 300 ms apart; it
			// clears 300 ms after the last one.
			this.statusClearingTimerGPS.Stop(); // cancel first
			this.statusClearingTimerGPS.Start();
			this.gpsReceived = true;
			this.gpsStatusPictureBox.Invalidate();

		}

		private void StatusClearingTimeoutGPS(Object obj, EventArgs args)
		{
			// Stopping makes the timer fire once per restart rather than repeatedly.
			this.statusClearingTimerGPS.Stop();
			this.gpsReceived = false;
			this.gpsStatusPictureBox.Invalidate();
		}

		/// <summary>
		/// NaN shows n/a but leaves the compass at its last angle. For 270.04 the label reads "Wind
		/// Dir.: 270.0". The next two setters behave the same way for their own label and control.
		/// </summary>
		public void SetWindDirection(double direction)
        {
			if (double.IsNaN(direction))
			{
				this.directionLabel.Text = "Wind Dir: n/a";
			}
			else
			{
				this.directionLabel.Text = string.Format("Wind Dir.: {0:0.0}", direction);
				this.directionCompass.SetDirectionDegrees(direction);
			}
		
		}

		public void SetBalloonHeading(double heading)
		{
			if (double.IsNaN(heading))
			{
				this.headingLabel.Text = "Heading: n/a";
			}
			else
			{
				this.headingLabel.Text = string.Format("Heading: {0:0.0}", heading);
				this.headingCompass.SetDirectionDegrees(heading);
			}
		}

		public void SetBalloonElevationAngle(double elevationAngleDeg)
		{
			if (double.IsNaN(elevationAngleDeg))
			{
				this.elevAngleLabel.Text = "Elev. Angle: n/a";
			}
			else
			{
				this.elevAngleLabel.Text = string.Format("Elev. Angle: {0:0.0}", elevationAngleDeg);
				this.elevationAngleControl.SetDirectionDegrees(elevationAngleDeg);
			}
		}


		/// <summary>
		/// A user's close only hides the form, so it keeps its routes and state and can be shown
		/// again. Shutdown goes through ActuallyCloseBeforeProgramShutdown; application exit and
		/// system shutdown close the form.
		/// </summary>
		private void Mapper_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason != CloseReason.UserClosing) return;
			this.Hide();
			e.Cancel = true;
		}

		

		/// <summary>
		/// Cases must match the designer's item strings exactly; other text leaves the provider
		/// unchanged. Until the user picks an item, the Google provider set in the constructor
		/// stays.
		/// </summary>
		private void mapProviderComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch (this.mapProviderComboBox.Text)
			{
				case "Google Maps":
					this.gMapControl1.MapProvider = GoogleMapProvider.Instance;
					break;
				case "Google Terrain":
					this.gMapControl1.MapProvider = GoogleTerrainMapProvider.Instance;
					break;
				case "Bing Maps":
					this.gMapControl1.MapProvider = BingMapProvider.Instance;
					break;
				case "Bing Satellite":
					this.gMapControl1.MapProvider = BingSatelliteMapProvider.Instance;
					break;
				case "Bing Hybrid":
					this.gMapControl1.MapProvider = BingHybridMapProvider.Instance;
					break;
				case "Open Street Map":
					this.gMapControl1.MapProvider = OpenStreetMapProvider.Instance;
					break;
			}
			this.gMapControl1.Update();
		}

		private void showPredictionCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// Turning this off hides the dashed routes but keeps their points, so turning it
				// on shows the last prediction again, and the Draw methods skip updates while it
				// is off.
				bool showPred = this.showPredictionCheckBox.Checked;
				this.showPrediction = showPred;
				this.predictedTrajAscentRoute.IsVisible = showPred;
				this.predictedTrajDescentRoute.IsVisible = showPred;
				// The markers hide with the prediction and show again with the next prediction, so
				// neither appears at a point that no prediction gave.
				this.predictedTurnMarker.IsVisible &= showPred;
				this.predictedLandingMarker.IsVisible &= showPred;
			}
			catch (Exception except)
			{
				// Any exception is passed to ErrorStatusHandler rather than raised from the event.
				ErrorStatusHandler.ReportError(except.ToString());
			}
		}

		// get cursor map position when mouse moves
		//
		private void gMapControl1_MouseMove(object sender, MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// The event comes from the map control, so e.X and e.Y are already local to it, as
			// FromLocalToLatLng expects.
			PointLatLng point = this.gMapControl1.FromLocalToLatLng(e.X, e.Y);

			cursorPositionTextBox.Text = string.Format("{0:0.00000}, {1:0.00000}", point.Lat, point.Lng);
		}

		private void gMapControl1_MouseLeave(object sender, EventArgs e)
		{
			this.cursorPositionTextBox.Clear();
		}

		// GPS status indicator
		//
		private void gpsStatusPictureBox_Paint(object sender, PaintEventArgs e)
		{
			Brush blackb = Brushes.Black;
			Pen blackp = Pens.Black;

			// The 24 by 24 circle sits inside the 25 by 25 box, so the outline's right and bottom
			// edges stay visible.
			if (this.gpsReceived == true)
				e.Graphics.FillEllipse(blackb, new Rectangle(0, 0, 24, 24));
			else
				e.Graphics.DrawEllipse(blackp, new Rectangle(0, 0, 24, 24));
			
		}

		private void zoomOutButton_Click(object sender, EventArgs e)
		{
			if (this.gMapControl1.IsDisposed)
				return;
			
			// Steps one level and then clamps; at zoom 2, zooming out gives 1, which is set back
			// to MinZoom 2.
			this.gMapControl1.Zoom -= 1;
			if (this.gMapControl1.Zoom < this.gMapControl1.MinZoom)
				this.gMapControl1.Zoom = this.gMapControl1.MinZoom;
		}

		private void zoomInButton_Click(object sender, EventArgs e)
		{
			if (this.gMapControl1.IsDisposed)
				return;
			
			// Clamps to MaxZoom 25 in the same way.
			this.gMapControl1.Zoom += 1;
			if (this.gMapControl1.Zoom > this.gMapControl1.MaxZoom)
				this.gMapControl1.Zoom = this.gMapControl1.MaxZoom;
		}
	}
}
