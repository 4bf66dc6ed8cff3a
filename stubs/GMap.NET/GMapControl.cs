// Stand-in for the GMap.NET map control, which is not available here: no tiles, no network.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms.ToolTips;

namespace GMap.NET.WindowsForms
{
    public enum HelperLineOptions
    {
        DontShow
    }

    public enum ScaleModes
    {
        Integer
    }

    /// <summary>
    /// Draws the overlays' routes and markers on a plain EmptyTileColor background. Positions are
    /// projected with Web Mercator onto a world of 256 * 2^Zoom pixels, centred on the control.
    /// </summary>
    public class GMapControl : UserControl
    {
        private const double TileSize = 256.0;
        private const double MaxLatitude = 85.05112878;
        // Route points are clipped to this far outside the control before drawing, since GDI+
        // fails on the huge coordinates reached at high zoom.
        private const double ClipMargin = 1000.0;

        // The centre in Mercator units: 0 to 1 across the world, x eastward from 180 W, y southward
        // from the top edge.
        private double centerX = 0.5;
        private double centerY = 0.5;
        private double zoom;
        private int minZoom = 2;
        private int maxZoom = 17;
        private Color emptyTileColor = Color.Navy;
        private bool markersEnabled = true;
        private bool routesEnabled = true;
        private bool showCenter = true;

        private bool dragging;
        private Point dragStart;
        private double dragCenterX;
        private double dragCenterY;
        private GMapMarker hoverMarker;

        public GMapControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            zoom = minZoom;
            Overlays.CollectionChanged += OverlaysChanged;
        }

        // Kept so the designer's settings compile; with no tiles, no rotation and no polygons they
        // have no effect.
        public float Bearing { get; set; }
        public bool GrayScaleMode { get; set; }
        public bool NegativeMode { get; set; }
        public bool PolygonsEnabled { get; set; }
        public bool ShowTileGridLines { get; set; }
        public int LevelsKeepInMemmory { get; set; }
        public int RetryLoadTile { get; set; }
        public Color SelectedAreaFillColor { get; set; }
        public HelperLineOptions HelperLineOption { get; set; }
        public ScaleModes ScaleMode { get; set; }
        public GMapProvider MapProvider { get; set; }
        public MapManager Manager { get; } = new MapManager();

        public bool CanDragMap { get; set; } = true;
        public MouseButtons DragButton { get; set; } = MouseButtons.Left;
        public bool MouseWheelZoomEnabled { get; set; } = true;
        public MouseWheelZoomType MouseWheelZoomType { get; set; }
        public ObservableCollection<GMapOverlay> Overlays { get; } = new ObservableCollection<GMapOverlay>();

        public Color EmptyTileColor
        {
            get { return emptyTileColor; }
            set { emptyTileColor = value; Redraw(); }
        }

        public bool MarkersEnabled
        {
            get { return markersEnabled; }
            set { markersEnabled = value; Redraw(); }
        }

        public bool RoutesEnabled
        {
            get { return routesEnabled; }
            set { routesEnabled = value; Redraw(); }
        }

        /// <summary>
        /// Draws a small cross at the centre of the control.
        /// </summary>
        public bool ShowCenter
        {
            get { return showCenter; }
            set { showCenter = value; Redraw(); }
        }

        public int MinZoom
        {
            get { return minZoom; }
            set { minZoom = value; }
        }

        public int MaxZoom
        {
            get { return maxZoom; }
            set { maxZoom = value; }
        }

        /// <summary>
        /// Clamped to MinZoom..MaxZoom. For example, with the range 2..25, setting 0 gives 2.
        /// </summary>
        public double Zoom
        {
            get { return zoom; }
            set
            {
                if (double.IsNaN(value))
                    return;
                zoom = Math.Max(minZoom, Math.Min(maxZoom, value));
                Redraw();
            }
        }

        public PointLatLng FromLocalToLatLng(int x, int y)
        {
            double size = WorldSize;
            double mx = centerX + (x - ClientSize.Width / 2.0) / size;
            double my = centerY + (y - ClientSize.Height / 2.0) / size;
            return new PointLatLng(Math.Atan(Math.Sinh(Math.PI * (1.0 - 2.0 * my))) * 180.0 / Math.PI, mx * 360.0 - 180.0);
        }

        /// <summary>
        /// Centres on the rect and picks the largest whole zoom in MinZoom..MaxZoom at which it fits
        /// the client area, or MinZoom when it fits at none.
        /// </summary>
        public void SetZoomToFitRect(RectLatLng rect)
        {
            double left = MercatorX(rect.Left);
            double right = MercatorX(rect.Right);
            double top = MercatorY(rect.Top);
            double bottom = MercatorY(rect.Bottom);
            double width = Math.Abs(right - left);
            double height = Math.Abs(bottom - top);

            int fit = minZoom;
            for (int z = maxZoom; z > minZoom; z--)
            {
                double size = TileSize * Math.Pow(2.0, z);
                if (width * size <= ClientSize.Width && height * size <= ClientSize.Height)
                {
                    fit = z;
                    break;
                }
            }

            centerX = (left + right) / 2.0;
            centerY = (top + bottom) / 2.0;
            Zoom = fit;
        }

        /// <summary>
        /// The bounds of the overlay's visible markers, or null when it has none.
        /// </summary>
        public RectLatLng? GetRectOfAllMarkers(string overlayId)
        {
            return RectOf(Overlays.Where(o => o.Id == overlayId).SelectMany(o => o.Markers)
                .Where(m => m.IsVisible).Select(m => m.Position));
        }

        /// <summary>
        /// The bounds of every point of the overlay's routes, or null when there are none.
        /// </summary>
        public RectLatLng? GetRectOfAllRoutes(string overlayId)
        {
            return RectOf(Overlays.Where(o => o.Id == overlayId).SelectMany(o => o.Routes)
                .SelectMany(r => r.Points));
        }

        public void ZoomAndCenterRoutes(string overlayId)
        {
            RectLatLng? rect = GetRectOfAllRoutes(overlayId);
            if (rect.HasValue)
                SetZoomToFitRect(rect.Value);
        }

        /// <summary>
        /// Repaints after the route's points were changed.
        /// </summary>
        public void UpdateRouteLocalPosition(GMapRoute route)
        {
            // This stub only repaints, because every paint projects the route's points afresh;
            // GMap.NET recomputes the route's local pixel points here instead.
            Redraw();
        }

        internal void Redraw()
        {
            if (!IsDisposed)
                Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // This stub draws no map tiles and fills the whole control with EmptyTileColor. In
            // GMap.NET that colour shows only where a tile is missing.
            g.Clear(emptyTileColor);
            g.SmoothingMode = SmoothingMode.AntiAlias;

            if (routesEnabled)
            {
                foreach (GMapOverlay overlay in Overlays)
                {
                    foreach (GMapRoute route in overlay.Routes.Where(r => r.IsVisible && r.Stroke != null))
                        DrawRoute(g, route);
                }
            }

            if (markersEnabled)
            {
                RectangleF view = new RectangleF(-50, -50, ClientSize.Width + 100, ClientSize.Height + 100);
                List<GMapMarker> markers = VisibleMarkers().ToList();
                foreach (GMapMarker marker in markers)
                {
                    PointF local = ToLocal(marker.Position);
                    if (view.Contains(local))
                        marker.Draw(g, local);
                }
                foreach (GMapMarker marker in markers)
                {
                    bool show = marker.ToolTipMode == MarkerTooltipMode.Always
                        || (marker.ToolTipMode == MarkerTooltipMode.OnMouseOver && marker == hoverMarker);
                    PointF local = ToLocal(marker.Position);
                    if (show && !string.IsNullOrEmpty(marker.ToolTipText) && view.Contains(local))
                        ToolTipPainter.Draw(g, Font, marker.ToolTipText, marker.GetBounds(local));
                }
            }

            if (showCenter)
            {
                float cx = ClientSize.Width / 2f;
                float cy = ClientSize.Height / 2f;
                g.DrawLine(Pens.Red, cx - 5, cy, cx + 5, cy);
                g.DrawLine(Pens.Red, cx, cy - 5, cx, cy + 5);
            }

            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (CanDragMap && e.Button == DragButton)
            {
                dragging = true;
                dragStart = e.Location;
                dragCenterX = centerX;
                dragCenterY = centerY;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (dragging)
            {
                double size = WorldSize;
                centerX = Clamp01(dragCenterX - (e.X - dragStart.X) / size);
                centerY = Clamp01(dragCenterY - (e.Y - dragStart.Y) / size);
                Redraw();
            }

            // The topmost marker under the mouse, which is the last one drawn.
            GMapMarker hit = null;
            if (markersEnabled)
                hit = VisibleMarkers().LastOrDefault(m => m.GetBounds(ToLocal(m.Position)).Contains(e.Location));
            if (hit != hoverMarker)
            {
                hoverMarker = hit;
                Redraw();
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == DragButton)
                dragging = false;
            base.OnMouseUp(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (hoverMarker != null)
            {
                hoverMarker = null;
                Redraw();
            }
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// With MousePositionAndCenter the point under the mouse becomes the centre, then the zoom
        /// steps by one whole level per notch direction.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!MouseWheelZoomEnabled || e.Delta == 0)
                return;

            double size = WorldSize;
            centerX = Clamp01(centerX + (e.X - ClientSize.Width / 2.0) / size);
            centerY = Clamp01(centerY + (e.Y - ClientSize.Height / 2.0) / size);
            Zoom = Math.Round(zoom) + Math.Sign(e.Delta);
        }

        private double WorldSize
        {
            get { return TileSize * Math.Pow(2.0, zoom); }
        }

        private static double MercatorX(double lng)
        {
            return (lng + 180.0) / 360.0;
        }

        private static double MercatorY(double lat)
        {
            lat = Math.Max(-MaxLatitude, Math.Min(MaxLatitude, lat));
            double sin = Math.Sin(lat * Math.PI / 180.0);
            return 0.5 - Math.Log((1.0 + sin) / (1.0 - sin)) / (4.0 * Math.PI);
        }

        private static double Clamp01(double value)
        {
            return Math.Max(0.0, Math.Min(1.0, value));
        }

        private void ToLocal(PointLatLng point, out double x, out double y)
        {
            double size = WorldSize;
            x = (MercatorX(point.Lng) - centerX) * size + ClientSize.Width / 2.0;
            y = (MercatorY(point.Lat) - centerY) * size + ClientSize.Height / 2.0;
        }

        private PointF ToLocal(PointLatLng point)
        {
            double x, y;
            ToLocal(point, out x, out y);
            return new PointF((float)Math.Max(-1e6, Math.Min(1e6, x)), (float)Math.Max(-1e6, Math.Min(1e6, y)));
        }

        private IEnumerable<GMapMarker> VisibleMarkers()
        {
            return Overlays.SelectMany(o => o.Markers).Where(m => m.IsVisible);
        }

        private static RectLatLng? RectOf(IEnumerable<PointLatLng> points)
        {
            bool any = false;
            double left = 0, top = 0, right = 0, bottom = 0;
            foreach (PointLatLng p in points)
            {
                if (!any)
                {
                    left = right = p.Lng;
                    top = bottom = p.Lat;
                    any = true;
                    continue;
                }
                left = Math.Min(left, p.Lng);
                right = Math.Max(right, p.Lng);
                top = Math.Max(top, p.Lat);
                bottom = Math.Min(bottom, p.Lat);
            }
            if (!any)
                return null;
            return RectLatLng.FromLTRB(left, top, right, bottom);
        }

        /// <summary>
        /// Draws the route as runs of connected lines; a segment cut by the clip box ends a run.
        /// </summary>
        private void DrawRoute(Graphics g, GMapRoute route)
        {
            List<PointF> run = new List<PointF>();
            for (int i = 1; i < route.Points.Count; i++)
            {
                double x0, y0, x1, y1;
                ToLocal(route.Points[i - 1], out x0, out y0);
                ToLocal(route.Points[i], out x1, out y1);
                bool startCut, endCut;
                if (!ClipSegment(ref x0, ref y0, ref x1, ref y1, out startCut, out endCut))
                {
                    FlushRun(g, route.Stroke, run);
                    continue;
                }
                if (startCut || run.Count == 0)
                {
                    FlushRun(g, route.Stroke, run);
                    run.Add(new PointF((float)x0, (float)y0));
                }
                run.Add(new PointF((float)x1, (float)y1));
                if (endCut)
                    FlushRun(g, route.Stroke, run);
            }
            FlushRun(g, route.Stroke, run);
        }

        private static void FlushRun(Graphics g, Pen pen, List<PointF> run)
        {
            if (run.Count >= 2)
                g.DrawLines(pen, run.ToArray());
            run.Clear();
        }

        /// <summary>
        /// Liang-Barsky clipping to the client area widened by ClipMargin. Returns false when the
        /// segment lies wholly outside.
        /// </summary>
        private bool ClipSegment(ref double x0, ref double y0, ref double x1, ref double y1, out bool startCut, out bool endCut)
        {
            double dx = x1 - x0;
            double dy = y1 - y0;
            double[] p = { -dx, dx, -dy, dy };
            double[] q = { x0 + ClipMargin, ClientSize.Width + ClipMargin - x0, y0 + ClipMargin, ClientSize.Height + ClipMargin - y0 };
            double t0 = 0.0, t1 = 1.0;
            startCut = endCut = false;
            for (int i = 0; i < 4; i++)
            {
                if (p[i] == 0.0)
                {
                    if (q[i] < 0.0)
                        return false;
                    continue;
                }
                double t = q[i] / p[i];
                if (p[i] < 0.0)
                    t0 = Math.Max(t0, t);
                else
                    t1 = Math.Min(t1, t);
            }
            if (t0 > t1)
                return false;

            startCut = t0 > 0.0;
            endCut = t1 < 1.0;
            double sx = x0, sy = y0;
            x0 = sx + t0 * dx;
            y0 = sy + t0 * dy;
            x1 = sx + t1 * dx;
            y1 = sy + t1 * dy;
            return true;
        }

        private void OverlaysChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (GMapOverlay overlay in e.NewItems)
                    overlay.Control = this;
            }
            Redraw();
        }
    }
}
