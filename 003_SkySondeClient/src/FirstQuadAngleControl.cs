/*
 * Shows an angle as a red needle on a quarter-circle dial, with 0 on the right and 90 at the top.
 * The setters store the angle in radians and invalidate the inner panel. The panel's Paint handler
 * then draws the axes, arc and needle into an off-screen buffer and copies that buffer to the
 * screen. The buffer is allocated once in the constructor and disposed in Dispose.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace SkySonde_Client
{
    public class FirstQuadAngleControl : UserControl
    {
        BufferedGraphicsContext currentContext;
        BufferedGraphics myBuffer;
        Color clearColor;
        double directionRad;

        private IContainer components = null;
        private FirstQuadAngleOverRidePanel anglePanel;
        private Label label1;
        private Label label2;

        public FirstQuadAngleControl()
        {
            InitializeComponent();
            this.currentContext = BufferedGraphicsManager.Current;
            // Create a buffered graphics object
            myBuffer = currentContext.Allocate(this.anglePanel.CreateGraphics(), this.anglePanel.DisplayRectangle);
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

        private void anglePanel_Paint(object sender, PaintEventArgs e)
        {

            int radius = anglePanel.Width;

            // The needle is as long as the panel is wide, and y is flipped so it rises from the
            // bottom-left corner. For example, 45 degrees on the 60x60 panel gives 60*0.7071 =
            // 42.43, so the end point is (42, 60-42.43 = 17.57), truncated to (42, 17).
            Point arrowEnd = new Point((int)(radius * Math.Cos(directionRad)),
                (int)(-1 * radius * Math.Sin(directionRad) + anglePanel.Height));

            // First quad draw --------------------------------
            Point origin = new Point(1, anglePanel.Height-1);
            Point arrowStart = new Point(0, anglePanel.Height);
            
            // The buffer is reused on every paint, so it is cleared first or the old needle would
            // still show.
            myBuffer.Graphics.Clear(clearColor);

            myBuffer.Graphics.DrawLine(Pens.Black, origin, new Point(1, 1));
            myBuffer.Graphics.DrawLine(Pens.Black, origin, new Point(anglePanel.Width-1, anglePanel.Height-1));
            // The bounding box is centred on the bottom-left corner, and a -90 sweep from 0 draws
            // only the upper-right quarter.
            myBuffer.Graphics.DrawArc(Pens.Black, -1 * anglePanel.Width, 0,
                anglePanel.Width * 2-1, anglePanel.Height * 2-1,0, -90);

            using Pen arrowHeadPen = new Pen(Color.Red, 3f);

            myBuffer.Graphics.DrawLine(arrowHeadPen, arrowStart, arrowEnd);
            myBuffer.Render(e.Graphics);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing) myBuffer.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.anglePanel = new FirstQuadAngleOverRidePanel();
            this.label1 = new Label();
            this.label2 = new Label();
            this.SuspendLayout();
            // 
            // anglePanel
            // 
            this.anglePanel.Location = new Point(4, 17);
            this.anglePanel.Name = "anglePanel";
            this.anglePanel.Size = new Size(60, 60);
            this.anglePanel.TabIndex = 0;
            this.anglePanel.Paint += new PaintEventHandler(this.anglePanel_Paint);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(1, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(19, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "90";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(67, 64);
            this.label2.Name = "label2";
            this.label2.Size = new Size(13, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "0";
            // 
            // FirstQuadAngleControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.anglePanel);
            this.Name = "FirstQuadAngleControl";
            this.Size = new Size(80, 80);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

          // custom element for overriding the OnPaintBackground function to speed up painting
        public class FirstQuadAngleOverRidePanel : Panel
        {
            /// <summary>
            /// Left empty so the background is not erased before the buffered image is drawn over
            /// it.
            /// </summary>
            protected override void OnPaintBackground(PaintEventArgs pevent)
            { }
        }
    }
}
