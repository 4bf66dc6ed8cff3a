/*
 * Each image property creates a new bitmap of a fixed size through Blank on every read, so two
 * reads never share an object and each caller owns and disposes what it gets.
 */
using System.Drawing;

namespace SkySonde_Client.Properties
{
    /// <summary>
    /// The program's images. No artwork exists for them, so each is a blank, transparent
    /// placeholder.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap arrowup { get { return Blank(16, 16); } }
        internal static Bitmap arrowdown { get { return Blank(16, 16); } }
        internal static Bitmap zoom_in { get { return Blank(16, 16); } }
        internal static Bitmap zoom_out { get { return Blank(16, 16); } }
        internal static Bitmap spo_map_1s { get { return Blank(360, 361); } }
        internal static Bitmap spo_map_2s { get { return Blank(45, 57); } }
        internal static Bitmap spo_map_4s { get { return Blank(25, 19); } }

        private static Bitmap Blank(int width, int height)
        {
            // Only the Graphics is disposed here; the bitmap is returned undisposed because the
            // caller takes it over.
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.Transparent);
            }
            return bitmap;
        }
    }
}
