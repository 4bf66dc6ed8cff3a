namespace SkySonde_Client
{
    partial class FirstQuadAngleControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private FirstQuadAngleControl.FirstQuadAngleOverRidePanel anglePanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.anglePanel = new FirstQuadAngleControl.FirstQuadAngleOverRidePanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // anglePanel
            // 
            this.anglePanel.Location = new System.Drawing.Point(4, 17);
            this.anglePanel.Name = "anglePanel";
            this.anglePanel.Size = new System.Drawing.Size(60, 60);
            this.anglePanel.TabIndex = 0;
            this.anglePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.anglePanel_Paint);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(1, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(19, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "90";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(67, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(13, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "0";
            // 
            // FirstQuadAngleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.anglePanel);
            this.Name = "FirstQuadAngleControl";
            this.Size = new System.Drawing.Size(80, 80);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
