using System;
using System.Windows.Forms;
using System.Drawing;

namespace SkySonde_Client
{
    /// <summary>
    /// To use drag this onto a blank winform then switch to the
    /// design view and check out the bottom area to change
    /// the properties of this object
    /// </summary>
    public partial class FirstQuadAngleControl : UserControl
    {
        /// <summary>
        /// Declarations to use the Buffered Graphics manager class to draw
        /// </summary>
        BufferedGraphics myBuffer = null;

        /// <summary>
        /// Declarations to use the Buffered Graphics manager class to draw
        /// </summary>
        BufferedGraphicsContext currentContext = null;

        /// <summary>
        /// Panel that skips background erasing. The paint handler clears and redraws the whole area
        /// through the buffer, so erasing first would only add flicker.
        /// </summary>
        public class FirstQuadAngleOverRidePanel : System.Windows.Forms.Panel
        {
            protected override void OnPaintBackground(PaintEventArgs pevent)
            {
                // do not allow the background to be painted
            }
        }

        Color clearColor;
        double directionRad;

        /// <summary>
        /// Constructor
        /// </summary>
        public FirstQuadAngleControl()
        {
            InitializeComponent();

            // Setup The Screen Area
            currentContext = BufferedGraphicsManager.Current;
            // The buffer is sized to the panel's display rectangle at construction time. Later
            // size changes do not reallocate it.
            myBuffer = currentContext.Allocate(anglePanel.CreateGraphics(), anglePanel.DisplayRectangle);

            clearColor = this.BackColor;
            directionRad = 0.0;
        }

        public void SetClearColor(Color color)
        {
            clearColor = color;
            anglePanel.Invalidate();
        }

        public void SetDirectionRadians(double directionRadians)
        {
            directionRad = directionRadians;
            anglePanel.Invalidate();
        }

        public void SetDirectionDegrees(double directionDegrees)
        {
            directionRad = ExtraCalculations.DegreesToRadians(directionDegrees);
            anglePanel.Invalidate();
        }

        /// <summary>
        /// Handles the paint event by drawing all of the system buffered stuff so it
        /// feels fast and nice.
        /// </summary>
        private void anglePanel_Paint(object sender, PaintEventArgs e)
        {
            int w = anglePanel.Width;
            // The origin is the panel's bottom-left corner and screen y grows downward, so the
            // sine term is negated. The line is as long as the panel is wide. At 45 degrees on a
            // 60 pixel panel the end point is (42, 17).
            Point directionPoint = new Point((int)(w * Math.Cos(directionRad)),
                (int)(-1 * w * Math.Sin(directionRad) + anglePanel.Height));
            Point originPoint1 = new Point(1, anglePanel.Height - 1);
            Point originPoint2 = new Point(0, anglePanel.Height);

            // start by clearing the graphics to the background
            myBuffer.Graphics.Clear(clearColor);

            // draw a box
            myBuffer.Graphics.DrawLine(Pens.Black, originPoint1, new Point(1, 1));
            myBuffer.Graphics.DrawLine(Pens.Black, originPoint1,
                new Point(anglePanel.Width - 1, anglePanel.Height - 1));

            // draw an arc
            myBuffer.Graphics.DrawArc(Pens.Black,
                -1 * anglePanel.Width, 0, anglePanel.Width * 2 - 1, anglePanel.Height * 2 - 1, 0, -90);

            // draw the direction line
            using Pen redPen = new Pen(Color.Red, 3);
            myBuffer.Graphics.DrawLine(redPen, originPoint2, directionPoint);

            // draw the whole buffered object to the screen
            myBuffer.Render(e.Graphics);
        }

        /// <summary>
        /// Make sure to clean up our controls properly
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing) myBuffer.Dispose();
            base.Dispose(disposing);
        }
    }
}
