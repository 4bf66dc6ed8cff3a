// Stand-in for the GMap.NET map control, which is not available here: no tiles, no network.
using System.Drawing;

namespace GMap.NET.WindowsForms.Markers
{
    public enum GMarkerGoogleType
    {
        lightblue_pushpin,
        green_pushpin,
        blue_dot
    }

    /// <summary>
    /// A pin (a coloured head on a short stem whose foot is the position) or a dot centred on the
    /// position.
    /// </summary>
    public class GMarkerGoogle : GMapMarker
    {
        private const float DotRadius = 6f;
        private const float HeadRadius = 5f;
        private const float StemHeight = 12f;

        private readonly GMarkerGoogleType type;

        public GMarkerGoogle(PointLatLng position, GMarkerGoogleType type) : base(position)
        {
            this.type = type;
        }

        private bool IsDot
        {
            get { return type == GMarkerGoogleType.blue_dot; }
        }

        private Color FillColor
        {
            get
            {
                switch (type)
                {
                    case GMarkerGoogleType.lightblue_pushpin:
                        return Color.LightSkyBlue;
                    case GMarkerGoogleType.green_pushpin:
                        return Color.LimeGreen;
                    default:
                        return Color.RoyalBlue;
                }
            }
        }

        internal override RectangleF GetBounds(PointF local)
        {
            if (IsDot)
                return new RectangleF(local.X - DotRadius, local.Y - DotRadius, 2 * DotRadius, 2 * DotRadius);
            // A pin at local (100, 100) covers x 95, y 78, 10 wide and 22 high, from the head's
            // top to its foot.
            return new RectangleF(local.X - HeadRadius, local.Y - StemHeight - 2 * HeadRadius, 2 * HeadRadius, StemHeight + 2 * HeadRadius);
        }

        /// <summary>
        /// Unlike GMap.NET, which draws a bitmap icon for each type, this stub paints a filled
        /// circle, or a head on a white stem.
        /// </summary>
        internal override void Draw(Graphics g, PointF local)
        {
            using (SolidBrush fill = new SolidBrush(FillColor))
            {
                if (IsDot)
                {
                    RectangleF dot = GetBounds(local);
                    g.FillEllipse(fill, dot);
                    g.DrawEllipse(Pens.White, dot.X, dot.Y, dot.Width, dot.Height);
                    return;
                }

                float headTop = local.Y - StemHeight - 2 * HeadRadius;
                g.DrawLine(Pens.White, local.X, local.Y, local.X, local.Y - StemHeight);
                g.FillEllipse(fill, local.X - HeadRadius, headTop, 2 * HeadRadius, 2 * HeadRadius);
                g.DrawEllipse(Pens.White, local.X - HeadRadius, headTop, 2 * HeadRadius, 2 * HeadRadius);
            }
        }
    }
}
