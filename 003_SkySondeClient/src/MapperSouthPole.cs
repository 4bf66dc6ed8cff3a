/*
 * Shows a balloon's track on a south-pole-centred chart in kilometres, with map images overlaid,
 * and shows wind direction, heading, elevation angle, altitude and a GPS activity dot. The caller
 * feeds positions through AddData, which projects each fix onto a plane around the pole, stores it
 * in the ascent or descent list and, when auto scale is on, refits square axes around every point
 * so far. The Set methods update the compass-style controls on their own. Each AddData call
 * restarts a short timer; if it runs out, the GPS dot is repainted hollow.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZedGraph;
using GMap.NET;


namespace SkySonde_Client
{
    public class MapperSouthPole : System.Windows.Forms.Form
    {
        /// <summary>
        /// Restarted by every AddData call that passes the range checks; its tick clears
        /// gpsReceived, so the dot stays filled only while fixes arrive less than 300 ms apart.
        /// </summary>
        private System.Windows.Forms.Timer statusClearingTimerGPS;
        /// <summary>
        /// Read by the status picture box's Paint handler; set by AddData and cleared by the timer
        /// tick.
        /// </summary>
        private bool gpsReceived;

        private System.ComponentModel.IContainer components;
        private ZedGraph.ZedGraphControl zedGraphControl1;
        /// <summary>
        /// The curves made in the constructor draw these lists, so a point added here shows up at
        /// the next Invalidate.
        /// </summary>
        private PointPairList dataListAscent = new PointPairList();
        private PointPairList dataListDescent = new PointPairList();


        /// <summary>
        /// The bounds start inverted, so the first plotted point becomes both minimum and maximum
        /// on each axis.
        /// </summary>
        private double minX = Double.MaxValue;
        private double maxX = Double.MinValue;
        private double minY = Double.MaxValue;
        private double maxY = Double.MinValue;

        /// <summary>
        /// Both start at 0, so the first distance check measures from latitude 0, longitude 0.
        /// </summary>
        private double prevLat;
        private double prevLon;

        private System.Windows.Forms.Panel angleViewingPanel;
        private System.Windows.Forms.Label elevAngleLabel;
        private FirstQuadAngleControl elevationAngleControl;
        private System.Windows.Forms.Label headingLabel;
        private CompassControl headingCompass;
        private System.Windows.Forms.Label directionLabel;
        private CompassControl directionCompass;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox balloonAltitudeTextBox;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.PictureBox gpsStatusPictureBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox autoScaleCheckBox;

        public MapperSouthPole()
        {
            InitializeComponent();

            Color circleColor = Color.DarkBlue;
            zedGraphControl1.GraphPane.Title.IsVisible = false;
            zedGraphControl1.GraphPane.Legend.IsVisible = false;

            zedGraphControl1.GraphPane.XAxis.Title.Text = "";
            zedGraphControl1.GraphPane.YAxis.Title.Text = "";
            // Fixed crossing at 0 puts both axes through the pole at the chart centre.
            zedGraphControl1.GraphPane.XAxis.CrossAuto = false;
            zedGraphControl1.GraphPane.YAxis.CrossAuto = false;
            zedGraphControl1.GraphPane.XAxis.Cross = 0;
            zedGraphControl1.GraphPane.YAxis.Cross = 0;
            zedGraphControl1.GraphPane.XAxis.MajorTic.IsAllTics = true;
            zedGraphControl1.GraphPane.YAxis.MajorTic.IsAllTics = true;
            zedGraphControl1.GraphPane.XAxis.Color = circleColor;
            zedGraphControl1.GraphPane.XAxis.MajorTic.Color = circleColor;
            zedGraphControl1.GraphPane.XAxis.MinorTic.Color = circleColor;
            zedGraphControl1.GraphPane.XAxis.Scale.FontSpec.FontColor = circleColor;
            zedGraphControl1.GraphPane.YAxis.Color = circleColor;
            zedGraphControl1.GraphPane.YAxis.MajorTic.Color = circleColor;
            zedGraphControl1.GraphPane.YAxis.MinorTic.Color = circleColor;
            zedGraphControl1.GraphPane.YAxis.Scale.FontSpec.FontColor = circleColor;


            // Initial view spans 180 km on each side of the pole, until auto scale replaces it.
            zedGraphControl1.GraphPane.XAxis.Scale.Min = -180;
            zedGraphControl1.GraphPane.XAxis.Scale.Max = 180;
            zedGraphControl1.GraphPane.YAxis.Scale.Min = -180;
            zedGraphControl1.GraphPane.YAxis.Scale.Max = 180;

            // Set up blank data with limits
            LineItem myCurveAscent = zedGraphControl1.GraphPane.AddCurve("ascent", dataListAscent, Color.Red);
            myCurveAscent.Symbol.Type = SymbolType.Triangle;
            myCurveAscent.Symbol.Fill = new Fill(Color.Red);
            myCurveAscent.Symbol.Size = 3;
            myCurveAscent.Line.IsVisible = false;
            LineItem myCurveDescent = zedGraphControl1.GraphPane.AddCurve("descent", dataListDescent, Color.Purple);
            myCurveDescent.Symbol.Type = SymbolType.Triangle;
            myCurveDescent.Symbol.Fill = new Fill(Color.Purple);
            myCurveDescent.Symbol.Size = 3;
            myCurveDescent.Line.IsVisible = false;


            // With one circle, rangeIncrement equals maxRange and the loop draws a single dashed
            // ring of radius 150 km.
            uint numCircles = 1;
            double maxRange = 150.0;


            RadarPointList[] circlePointListArr = new RadarPointList[numCircles];
            LineItem[] circleCurveArr = new LineItem[numCircles];
            double rangeIncrement = maxRange / numCircles;
            for (int i = 0; i < numCircles; i++)
            {
                circlePointListArr[i] = new RadarPointList();
                for (int angle = 0; angle < 360; angle++)
                {
                    // A RadarPointList spreads its points at equal angles, so 360 equal radii
                    // trace a circle.
                    circlePointListArr[i].Add(maxRange, 1);
                }

                circleCurveArr[i] = zedGraphControl1.GraphPane.AddCurve("", circlePointListArr[i], circleColor, SymbolType.XCross);
                circleCurveArr[i].Line.IsSmooth = true;
                circleCurveArr[i].Line.SmoothTension = 0.6F;
                circleCurveArr[i].Line.Style = System.Drawing.Drawing2D.DashStyle.Custom;
                circleCurveArr[i].Line.DashOff = 2;
                circleCurveArr[i].Line.DashOn = 4;
                maxRange -= rangeIncrement;
            }

            ImageObj image;
            double offX = -0.04;
            double offY = 0.08;
            // ImageObj takes left, top, width and height in axis units (km here), so the three
            // images are nested at widths of about 2.5, 45 and 360 km, each placed in front of the
            // curves.
            image = new ImageObj(new System.Drawing.Bitmap(Properties.Resources.spo_map_4s), -1.407 + offX, 1.122 + offY, 2.515, 1.875);  //SouthPoleMapper
            image.ZOrder = ZOrder.A_InFront;
            zedGraphControl1.GraphPane.GraphObjList.Add(image);

            image = new ImageObj(new System.Drawing.Bitmap(Properties.Resources.spo_map_2s), -24.76 + offX, 36.07 + offY, 45, 57.35);  //SouthPoleMapper
            image.ZOrder = ZOrder.A_InFront;
            zedGraphControl1.GraphPane.GraphObjList.Add(image);

            image = new ImageObj(new System.Drawing.Bitmap(Properties.Resources.spo_map_1s), -179.65 + offX, 180.75 + offY, 360, 361);  //SouthPoleMapper
            image.ZOrder = ZOrder.A_InFront;
            zedGraphControl1.GraphPane.GraphObjList.Add(image);


            zedGraphControl1.AxisChange();
            zedGraphControl1.Refresh();

            // GPS Status
            statusClearingTimerGPS = new System.Windows.Forms.Timer();
            statusClearingTimerGPS.Interval = 300;
            statusClearingTimerGPS.Tick += new EventHandler(StatusClearingTimeoutGPS);
        }


        private void StatusClearingTimeoutGPS(Object obj, System.EventArgs args)
        {
            statusClearingTimerGPS.Stop();
            gpsReceived = false;
            gpsStatusPictureBox.Invalidate();
        }

        /// <summary>
        /// Coordinates out of range return before the altitude box and GPS indicator are updated.
        /// </summary>
        public void AddData(double lat, double lon, double altitude, bool inAscent)
        {
            if ((lat < -90) || (lat > 90))
                return;
            if ((lon < -180) || (lon > 180))
                return;

            double distKm = ExtraCalculations.DistanceBetweenLatLonPoints(lat, lon, prevLat, prevLon);
            // A fix is plotted if the altitude is within 3000 of the station altitude setting or
            // it lies more than 0.06 from the last plotted fix; otherwise prevLat and prevLon stay
            // put, so distance is measured from the last plotted point.
            if ((Math.Abs(altitude - Properties.Settings.Default.stationAltitude) < 3000) || (Math.Abs(distKm) > 0.06))
            {

                double phi = WindCalculator.NormalizeAngleDegrees(lon);

                // Degrees from the south pole; scaled by a full meridian length over 360 this
                // gives metres. Example: lat -89 gives latDiff 1 and about 110,947 m.
                double latDiff = Math.Abs(-90 - lat);
                double distMeters = 39940952.360679193682785672689974 * (latDiff / 360.0);

                // Longitude 0 maps to +Y and 90 to +X. Example: 110.9 km from the pole at lon 90
                // gives easting 110.9 km and northing 0.
                double northing = distMeters * Math.Cos(phi * MeeusSunPosition.DEGTORAD);
                double easting = distMeters * Math.Sin(phi * MeeusSunPosition.DEGTORAD);

                // Convert to Km for the chart
                double eastingKm = (easting / 1000.0);
                double northingKm = (northing / 1000.0);

                if (inAscent == true)
                    dataListAscent.Add(eastingKm, northingKm);
                else
                    dataListDescent.Add(eastingKm, northingKm);

                // Check to see if this is a new minimum or maximum
                if (eastingKm < minX)
                    minX = eastingKm;
                if (eastingKm > maxX)
                    maxX = eastingKm;
                if (northingKm < minY)
                    minY = northingKm;
                if (northingKm > maxY)
                    maxY = northingKm;

                if (autoScaleCheckBox.Checked == true)
                {
                    // The margin is 5 % of the span on each axis, at least 0.5 km.
                    double maxXEx = (maxX - minX) * 5.0 / 100.0;
                    double maxYEx = (maxY - minY) * 5.0 / 100.0;
                    if (maxXEx < 0.5)
                        maxXEx = 0.5;
                    if (maxYEx < 0.5)
                        maxYEx = 0.5;

                    double xLen = Math.Abs(maxX - minX);
                    double yLen = Math.Abs(maxY - minY);

                    double fixX = 0.0;
                    double fixY = 0.0;
                    // The shorter axis is widened by the difference, split across both ends, so
                    // the X and Y spans match. Example: X 0..10, Y 0..4 gives fixY 6, X -0.5..10.5
                    // and Y -3.5..7.5, both 11 km.
                    if (xLen > yLen)
                        fixY = xLen - yLen;
                    else
                        fixX = yLen - xLen;

                    // Auto range is turned off so AxisChange keeps these limits.
                    zedGraphControl1.GraphPane.XAxis.Scale.MinAuto = false;
                    zedGraphControl1.GraphPane.XAxis.Scale.MaxAuto = false;
                    zedGraphControl1.GraphPane.XAxis.Scale.Min = minX - maxXEx - (fixX / 2.0);
                    zedGraphControl1.GraphPane.XAxis.Scale.Max = maxX + maxXEx + (fixX / 2.0);
                    zedGraphControl1.GraphPane.YAxis.Scale.MinAuto = false;
                    zedGraphControl1.GraphPane.YAxis.Scale.MaxAuto = false;
                    zedGraphControl1.GraphPane.YAxis.Scale.Min = minY - maxYEx - (fixY / 2.0);
                    zedGraphControl1.GraphPane.YAxis.Scale.Max = maxY + maxYEx + (fixY / 2.0);
                    zedGraphControl1.AxisChange();
                }
                zedGraphControl1.Invalidate();
                prevLat = lat;
                prevLon = lon;
            }
            // Runs for every in-range fix, plotted or not.
            balloonAltitudeTextBox.Text = String.Format("{0:0.0} [m]", altitude);

            // Stop then Start restarts the 300 ms countdown from this fix.
            statusClearingTimerGPS.Stop();
            statusClearingTimerGPS.Start();
            gpsReceived = true;
            gpsStatusPictureBox.Invalidate();
        }

        public void SetWindDirection(double direction)
        {
            // NaN shows "n/a" and leaves the compass at its last direction; the same holds in the
            // two setters below.
            if (Double.IsNaN(direction) == true)
            {
                directionLabel.Text = "Wind Dir: n/a";
                return;
            }
            directionLabel.Text = String.Format("Wind Dir.: {0:0.0}", direction);
            directionCompass.SetDirectionDegrees(direction);
        }

        public void SetBalloonHeading(double heading)
        {
            if (Double.IsNaN(heading) == true)
            {
                headingLabel.Text = "Heading: n/a";
                return;
            }
            headingLabel.Text = String.Format("Heading: {0:0.0}", heading);
            headingCompass.SetDirectionDegrees(heading);
        }

        public void SetBalloonElevationAngle(double elevationAngleDeg)
        {
            if (Double.IsNaN(elevationAngleDeg) == true)
            {
                elevAngleLabel.Text = "Elev. Angle: n/a";
                return;
            }
            elevAngleLabel.Text = String.Format("Elev. Angle: {0:0.0}", elevationAngleDeg);
            elevationAngleControl.SetDirectionDegrees(elevationAngleDeg);
        }


        #region Form Events

        /// <summary>
        /// Cancelling keeps the form and its plotted track alive, so it can be shown again. Only
        /// a user's close is cancelled; application exit and system shutdown close the form.
        /// </summary>
        private void MapperSouthPole_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing) return;
            this.Hide();
            e.Cancel = true;
        }

        private void MapperSouthPole_Resize(object sender, EventArgs e)
        {
            // Height follows the form, and width is 30 px more. Example: a form height of 774
            // gives a 600 x 630 graph, which matches the designer size.
            int graphHeight = Size.Height - 174;
            int graphWidth = graphHeight+30;

            // Moved the angleViewing panel to the bottom from the right which makes the graph much wider
            zedGraphControl1.Width = graphWidth;
            zedGraphControl1.Height = graphHeight;
        }

        private void gpsStatusPictureBox_Paint(object sender, PaintEventArgs e)
        {
            Brush filled = Brushes.Black;
            Pen hollow = Pens.Black;

            // Filled 24 px circle while fixes are arriving, outline once the timer has cleared the
            // flag.
            if (gpsReceived == true)
                e.Graphics.FillEllipse(filled, new Rectangle(0, 0, 24, 24));
            else
                e.Graphics.DrawEllipse(hollow, new Rectangle(0, 0, 24, 24));
        }

        #endregion





        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a Dispose() call passes true; the finalizer path skips the managed container.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.zedGraphControl1 = new ZedGraph.ZedGraphControl();
            this.angleViewingPanel = new System.Windows.Forms.Panel();
            this.elevAngleLabel = new System.Windows.Forms.Label();
            this.headingLabel = new System.Windows.Forms.Label();
            this.directionLabel = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.balloonAltitudeTextBox = new System.Windows.Forms.TextBox();
            this.label41 = new System.Windows.Forms.Label();
            this.gpsStatusPictureBox = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.autoScaleCheckBox = new System.Windows.Forms.CheckBox();
            this.elevationAngleControl = new SkySonde_Client.FirstQuadAngleControl();
            this.headingCompass = new SkySonde_Client.CompassControl();
            this.directionCompass = new SkySonde_Client.CompassControl();
            this.angleViewingPanel.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpsStatusPictureBox)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // zedGraphControl1
            // 
            this.zedGraphControl1.Location = new System.Drawing.Point(12, 12);
            this.zedGraphControl1.Name = "zedGraphControl1";
            this.zedGraphControl1.ScrollGrace = 0D;
            this.zedGraphControl1.ScrollMaxX = 0D;
            this.zedGraphControl1.ScrollMaxY = 0D;
            this.zedGraphControl1.ScrollMaxY2 = 0D;
            this.zedGraphControl1.ScrollMinX = 0D;
            this.zedGraphControl1.ScrollMinY = 0D;
            this.zedGraphControl1.ScrollMinY2 = 0D;
            this.zedGraphControl1.Size = new System.Drawing.Size(630, 600);
            this.zedGraphControl1.TabIndex = 0;
            // 
            // angleViewingPanel
            // 
            this.angleViewingPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.angleViewingPanel.BackColor = System.Drawing.Color.White;
            this.angleViewingPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.angleViewingPanel.Controls.Add(this.elevAngleLabel);
            this.angleViewingPanel.Controls.Add(this.elevationAngleControl);
            this.angleViewingPanel.Controls.Add(this.headingLabel);
            this.angleViewingPanel.Controls.Add(this.headingCompass);
            this.angleViewingPanel.Controls.Add(this.directionLabel);
            this.angleViewingPanel.Controls.Add(this.directionCompass);
            this.angleViewingPanel.Location = new System.Drawing.Point(12, 625);
            this.angleViewingPanel.Name = "angleViewingPanel";
            this.angleViewingPanel.Size = new System.Drawing.Size(289, 99);
            this.angleViewingPanel.TabIndex = 9;
            // 
            // elevAngleLabel
            // 
            this.elevAngleLabel.AutoSize = true;
            this.elevAngleLabel.Location = new System.Drawing.Point(193, 0);
            this.elevAngleLabel.Name = "elevAngleLabel";
            this.elevAngleLabel.Size = new System.Drawing.Size(64, 13);
            this.elevAngleLabel.TabIndex = 8;
            this.elevAngleLabel.Text = "Elev. Angle:";
            // 
            // headingLabel
            // 
            this.headingLabel.AutoSize = true;
            this.headingLabel.Location = new System.Drawing.Point(98, 0);
            this.headingLabel.Name = "headingLabel";
            this.headingLabel.Size = new System.Drawing.Size(50, 13);
            this.headingLabel.TabIndex = 6;
            this.headingLabel.Text = "Heading:";
            // 
            // directionLabel
            // 
            this.directionLabel.AutoSize = true;
            this.directionLabel.Location = new System.Drawing.Point(3, 0);
            this.directionLabel.Name = "directionLabel";
            this.directionLabel.Size = new System.Drawing.Size(57, 13);
            this.directionLabel.TabIndex = 4;
            this.directionLabel.Text = "Wind Dir.: ";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox3.Controls.Add(this.balloonAltitudeTextBox);
            this.groupBox3.Location = new System.Drawing.Point(307, 625);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(141, 53);
            this.groupBox3.TabIndex = 26;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Balloon Altitude";
            // 
            // balloonAltitudeTextBox
            // 
            this.balloonAltitudeTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.balloonAltitudeTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.balloonAltitudeTextBox.Location = new System.Drawing.Point(6, 17);
            this.balloonAltitudeTextBox.Name = "balloonAltitudeTextBox";
            this.balloonAltitudeTextBox.ReadOnly = true;
            this.balloonAltitudeTextBox.Size = new System.Drawing.Size(129, 29);
            this.balloonAltitudeTextBox.TabIndex = 0;
            // 
            // label41
            // 
            this.label41.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label41.AutoSize = true;
            this.label41.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label41.Location = new System.Drawing.Point(337, 703);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(24, 12);
            this.label41.TabIndex = 25;
            this.label41.Text = "GPS";
            // 
            // gpsStatusPictureBox
            // 
            this.gpsStatusPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.gpsStatusPictureBox.Location = new System.Drawing.Point(364, 697);
            this.gpsStatusPictureBox.Name = "gpsStatusPictureBox";
            this.gpsStatusPictureBox.Size = new System.Drawing.Size(25, 25);
            this.gpsStatusPictureBox.TabIndex = 24;
            this.gpsStatusPictureBox.TabStop = false;
            this.gpsStatusPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.gpsStatusPictureBox_Paint);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.autoScaleCheckBox);
            this.groupBox1.Location = new System.Drawing.Point(521, 683);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(121, 41);
            this.groupBox1.TabIndex = 27;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Map Controls";
            // 
            // autoScaleCheckBox
            // 
            this.autoScaleCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.autoScaleCheckBox.AutoSize = true;
            this.autoScaleCheckBox.Checked = true;
            this.autoScaleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autoScaleCheckBox.Location = new System.Drawing.Point(13, 18);
            this.autoScaleCheckBox.Name = "autoScaleCheckBox";
            this.autoScaleCheckBox.Size = new System.Drawing.Size(102, 17);
            this.autoScaleCheckBox.TabIndex = 2;
            this.autoScaleCheckBox.Text = "Auto Scale Map";
            this.autoScaleCheckBox.UseVisualStyleBackColor = true;
            // 
            // elevationAngleControl
            // 
            this.elevationAngleControl.Location = new System.Drawing.Point(196, 16);
            this.elevationAngleControl.Name = "elevationAngleControl";
            this.elevationAngleControl.Size = new System.Drawing.Size(80, 80);
            this.elevationAngleControl.TabIndex = 7;
            // 
            // headingCompass
            // 
            this.headingCompass.Location = new System.Drawing.Point(101, 16);
            this.headingCompass.Name = "headingCompass";
            this.headingCompass.Size = new System.Drawing.Size(80, 80);
            this.headingCompass.TabIndex = 5;
            // 
            // directionCompass
            // 
            this.directionCompass.Location = new System.Drawing.Point(6, 16);
            this.directionCompass.Name = "directionCompass";
            this.directionCompass.Size = new System.Drawing.Size(80, 80);
            this.directionCompass.TabIndex = 3;
            // 
            // MapperSouthPole
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(654, 736);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.label41);
            this.Controls.Add(this.gpsStatusPictureBox);
            this.Controls.Add(this.angleViewingPanel);
            this.Controls.Add(this.zedGraphControl1);
            this.Name = "MapperSouthPole";
            this.Text = "Mapper (South Pole)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MapperSouthPole_FormClosing);
            this.Resize += new System.EventHandler(this.MapperSouthPole_Resize);
            this.angleViewingPanel.ResumeLayout(false);
            this.angleViewingPanel.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpsStatusPictureBox)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
