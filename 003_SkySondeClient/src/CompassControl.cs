using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SkySonde_Client
{
    /// <summary>
    /// A compass dial with a needle at a bearing: 0 points up (N) and angles grow clockwise, so 90
    /// points right (E).
    /// </summary>
    public class CompassControl : UserControl
    {
        Color clearColor;
        double directionRad;

        public CompassControl()
        {
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.Name = "CompassControl";
            this.Size = new Size(80, 80);
            clearColor = this.BackColor;
            directionRad = 0.0;
        }

        public void SetClearColor(Color color)
        {
            clearColor = color;
            Invalidate();
        }

        public void SetDirectionDegrees(double directionDegrees)
        {
            directionRad = ExtraCalculations.DegreesToRadians(directionDegrees);
            Invalidate();
        }

        /// <summary>
        /// Draws the dial (circle, a tick every 45 degrees, N/E/S/W inside the rim) and the needle
        /// from the centre. Screen y grows downward, so the cosine term is negated.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(clearColor);
            g.SmoothingMode = SmoothingMode.AntiAlias;

            float centerX = ClientSize.Width / 2f;
            float centerY = ClientSize.Height / 2f;
            // With 80 by 80 this is a radius of 38, the needle reaching 23 from the centre.
            float radius = Math.Min(ClientSize.Width, ClientSize.Height) / 2f - 2f;
            float needleLength = Math.Max(radius - 15f, radius / 2f);

            g.DrawEllipse(Pens.Black, centerX - radius, centerY - radius, radius * 2, radius * 2);

            for (int tick = 0; tick < 8; tick++)
            {
                double angle = tick * Math.PI / 4.0;
                float sin = (float)Math.Sin(angle);
                float cos = (float)Math.Cos(angle);
                g.DrawLine(Pens.Black, centerX + (radius - 4f) * sin, centerY - (radius - 4f) * cos,
                    centerX + radius * sin, centerY - radius * cos);
            }

            string[] cardinals = { "N", "E", "S", "W" };
            for (int i = 0; i < cardinals.Length; i++)
            {
                double angle = i * Math.PI / 2.0;
                SizeF textSize = g.MeasureString(cardinals[i], this.Font);
                float textX = centerX + (radius - 11f) * (float)Math.Sin(angle) - textSize.Width / 2f;
                float textY = centerY - (radius - 11f) * (float)Math.Cos(angle) - textSize.Height / 2f;
                g.DrawString(cardinals[i], this.Font, Brushes.Black, textX, textY);
            }

            PointF needleEnd = new PointF(centerX + needleLength * (float)Math.Sin(directionRad),
                centerY - needleLength * (float)Math.Cos(directionRad));

            using (Pen needlePen = new Pen(Color.Red, 3f))
            {
                g.DrawLine(needlePen, new PointF(centerX, centerY), needleEnd);
            }
            g.FillEllipse(Brushes.Black, centerX - 3f, centerY - 3f, 6f, 6f);
        }
    }
}
