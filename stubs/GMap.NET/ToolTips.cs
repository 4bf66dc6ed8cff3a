// Stand-in for the GMap.NET map control, which is not available here: no tiles, no network.
using System.Drawing;

namespace GMap.NET.WindowsForms.ToolTips
{
    /// <summary>
    /// Draws a marker's tooltip: the text in a boxed label just right of and above the marker.
    /// </summary>
    internal static class ToolTipPainter
    {
        internal static void Draw(Graphics g, Font font, string text, RectangleF markerBounds)
        {
            SizeF size = g.MeasureString(text, font);
            RectangleF box = new RectangleF(markerBounds.Right + 4, markerBounds.Top - size.Height - 2,
                size.Width + 6, size.Height + 4);
            g.FillRectangle(Brushes.White, box);
            g.DrawRectangle(Pens.Black, box.X, box.Y, box.Width, box.Height);
            g.DrawString(text, font, Brushes.Black, box.X + 3, box.Y + 2);
        }
    }
}
