// Stand-in for the GMap.NET map control, which is not available here: no tiles, no network.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Drawing;

namespace GMap.NET.WindowsForms
{
    public enum MarkerTooltipMode
    {
        OnMouseOver,
        Always
    }

    /// <summary>
    /// A named layer of markers and routes. Adding or removing either repaints the control that
    /// holds the overlay.
    /// </summary>
    public class GMapOverlay
    {
        internal GMapControl Control;

        public string Id { get; }
        public ObservableCollection<GMapMarker> Markers { get; } = new ObservableCollection<GMapMarker>();
        public ObservableCollection<GMapRoute> Routes { get; } = new ObservableCollection<GMapRoute>();

        public GMapOverlay(string id)
        {
            Id = id;
            Markers.CollectionChanged += ItemsChanged;
            Routes.CollectionChanged += ItemsChanged;
        }

        private void ItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (object item in e.NewItems)
                {
                    if (item is GMapMarker marker)
                        marker.Overlay = this;
                    else if (item is GMapRoute route)
                        route.Overlay = this;
                }
            }
            Redraw();
        }

        internal void Redraw()
        {
            if (Control != null)
                Control.Redraw();
        }
    }

    /// <summary>
    /// A polyline drawn with Stroke. Points can be changed freely; UpdateRouteLocalPosition on the
    /// control repaints it.
    /// </summary>
    public class GMapRoute
    {
        internal GMapOverlay Overlay;
        private bool isVisible = true;

        public List<PointLatLng> Points { get; }
        public Pen Stroke { get; set; } = new Pen(Color.MidnightBlue, 3f);

        /// <summary>
        /// The name is not shown anywhere.
        /// </summary>
        public GMapRoute(IEnumerable<PointLatLng> points, string name)
        {
            Points = new List<PointLatLng>(points);
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; if (Overlay != null) Overlay.Redraw(); }
        }
    }

    public abstract class GMapMarker
    {
        internal GMapOverlay Overlay;
        private PointLatLng position;
        private bool isVisible = true;
        private MarkerTooltipMode toolTipMode = MarkerTooltipMode.OnMouseOver;
        private string toolTipText;

        protected GMapMarker(PointLatLng position)
        {
            this.position = position;
        }

        public PointLatLng Position
        {
            get { return position; }
            set { position = value; Redraw(); }
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; Redraw(); }
        }

        public MarkerTooltipMode ToolTipMode
        {
            get { return toolTipMode; }
            set { toolTipMode = value; Redraw(); }
        }

        public string ToolTipText
        {
            get { return toolTipText; }
            set { toolTipText = value; Redraw(); }
        }

        /// <summary>
        /// The area the marker covers when its position is drawn at the given local point; it is
        /// used for mouse-over and to place the tooltip.
        /// </summary>
        internal abstract RectangleF GetBounds(PointF local);

        internal abstract void Draw(Graphics g, PointF local);

        private void Redraw()
        {
            if (Overlay != null)
                Overlay.Redraw();
        }
    }
}
