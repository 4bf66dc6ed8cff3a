namespace SkySonde_Client
{
	partial class Mapper
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.autoScaleCheckBox = new System.Windows.Forms.CheckBox();
			this.directionLabel = new System.Windows.Forms.Label();
			this.headingLabel = new System.Windows.Forms.Label();
			this.angleViewingPanel = new System.Windows.Forms.Panel();
			this.elevAngleLabel = new System.Windows.Forms.Label();
			this.gMapControl1 = new GMap.NET.WindowsForms.GMapControl();
			this.mapZoomLevelLabel = new System.Windows.Forms.Label();
			this.mapProviderComboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cursorPositionTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.predictionPositionTextBox = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.balloonPositionTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label41 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.balloonAltitudeTextBox = new System.Windows.Forms.TextBox();
			this.gpsStatusPictureBox = new System.Windows.Forms.PictureBox();
			this.zoomOutButton = new System.Windows.Forms.Button();
			this.zoomInButton = new System.Windows.Forms.Button();
			this.showPredictionCheckBox = new System.Windows.Forms.CheckBox();
			this.elevationAngleControl = new FirstQuadAngleControl();
			this.headingCompass = new CompassControl();
			this.directionCompass = new CompassControl();
			this.angleViewingPanel.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gpsStatusPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// autoScaleCheckBox
			// 
			this.autoScaleCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.autoScaleCheckBox.AutoSize = true;
			this.autoScaleCheckBox.Checked = true;
			this.autoScaleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.autoScaleCheckBox.Location = new System.Drawing.Point(736, 530);
			this.autoScaleCheckBox.Name = "autoScaleCheckBox";
			this.autoScaleCheckBox.Size = new System.Drawing.Size(102, 17);
			this.autoScaleCheckBox.TabIndex = 2;
			this.autoScaleCheckBox.Text = "Auto Scale Map";
			this.autoScaleCheckBox.UseVisualStyleBackColor = true;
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
			// headingLabel
			// 
			this.headingLabel.AutoSize = true;
			this.headingLabel.Location = new System.Drawing.Point(98, 0);
			this.headingLabel.Name = "headingLabel";
			this.headingLabel.Size = new System.Drawing.Size(50, 13);
			this.headingLabel.TabIndex = 6;
			this.headingLabel.Text = "Heading:";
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
			this.angleViewingPanel.Location = new System.Drawing.Point(12, 448);
			this.angleViewingPanel.Name = "angleViewingPanel";
			this.angleViewingPanel.Size = new System.Drawing.Size(289, 99);
			this.angleViewingPanel.TabIndex = 8;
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
			// gMapControl1
			// 
			this.gMapControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gMapControl1.Bearing = 0F;
			this.gMapControl1.CanDragMap = true;
			this.gMapControl1.EmptyTileColor = System.Drawing.Color.Navy;
			this.gMapControl1.GrayScaleMode = false;
			this.gMapControl1.HelperLineOption = GMap.NET.WindowsForms.HelperLineOptions.DontShow;
			this.gMapControl1.LevelsKeepInMemmory = 5;
			this.gMapControl1.Location = new System.Drawing.Point(12, 12);
			this.gMapControl1.MarkersEnabled = true;
			this.gMapControl1.MaxZoom = 2;
			this.gMapControl1.MinZoom = 2;
			this.gMapControl1.MouseWheelZoomEnabled = true;
			this.gMapControl1.MouseWheelZoomType = GMap.NET.MouseWheelZoomType.MousePositionAndCenter;
			this.gMapControl1.Name = "gMapControl1";
			this.gMapControl1.NegativeMode = false;
			this.gMapControl1.PolygonsEnabled = true;
			this.gMapControl1.RetryLoadTile = 0;
			this.gMapControl1.RoutesEnabled = true;
			this.gMapControl1.ScaleMode = GMap.NET.WindowsForms.ScaleModes.Integer;
			this.gMapControl1.SelectedAreaFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(65)))), ((int)(((byte)(105)))), ((int)(((byte)(225)))));
			this.gMapControl1.ShowTileGridLines = false;
			this.gMapControl1.Size = new System.Drawing.Size(845, 430);
			this.gMapControl1.TabIndex = 10;
			this.gMapControl1.Zoom = 0D;
			this.gMapControl1.MouseLeave += new System.EventHandler(this.gMapControl1_MouseLeave);
			this.gMapControl1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gMapControl1_MouseMove);
			// 
			// mapZoomLevelLabel
			// 
			this.mapZoomLevelLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mapZoomLevelLabel.AutoSize = true;
			this.mapZoomLevelLabel.Location = new System.Drawing.Point(586, 506);
			this.mapZoomLevelLabel.Name = "mapZoomLevelLabel";
			this.mapZoomLevelLabel.Size = new System.Drawing.Size(110, 13);
			this.mapZoomLevelLabel.TabIndex = 11;
			this.mapZoomLevelLabel.Text = "Map Zoom Level: n/a";
			// 
			// mapProviderComboBox
			// 
			this.mapProviderComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mapProviderComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mapProviderComboBox.FormattingEnabled = true;
			this.mapProviderComboBox.Items.AddRange(new object[] {
            "Google Maps",
            "Google Terrain",
            "Bing Maps",
            "Bing Satellite",
            "Bing Hybrid",
            "Open Street Map"});
			this.mapProviderComboBox.Location = new System.Drawing.Point(736, 466);
			this.mapProviderComboBox.Name = "mapProviderComboBox";
			this.mapProviderComboBox.Size = new System.Drawing.Size(121, 21);
			this.mapProviderComboBox.TabIndex = 12;
			this.mapProviderComboBox.SelectedIndexChanged += new System.EventHandler(this.mapProviderComboBox_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(733, 450);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(73, 13);
			this.label1.TabIndex = 13;
			this.label1.Text = "Map Provider:";
			// 
			// cursorPositionTextBox
			// 
			this.cursorPositionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cursorPositionTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.cursorPositionTextBox.Location = new System.Drawing.Point(69, 71);
			this.cursorPositionTextBox.Name = "cursorPositionTextBox";
			this.cursorPositionTextBox.ReadOnly = true;
			this.cursorPositionTextBox.Size = new System.Drawing.Size(195, 20);
			this.cursorPositionTextBox.TabIndex = 15;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 74);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 13);
			this.label2.TabIndex = 17;
			this.label2.Text = "Cursor:";
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox2.Controls.Add(this.predictionPositionTextBox);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.balloonPositionTextBox);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.cursorPositionTextBox);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Location = new System.Drawing.Point(307, 448);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(273, 98);
			this.groupBox2.TabIndex = 19;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Positions ( lat, lon [deg] )";
			// 
			// predictionPositionTextBox
			// 
			this.predictionPositionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.predictionPositionTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.predictionPositionTextBox.Location = new System.Drawing.Point(69, 45);
			this.predictionPositionTextBox.Name = "predictionPositionTextBox";
			this.predictionPositionTextBox.ReadOnly = true;
			this.predictionPositionTextBox.Size = new System.Drawing.Size(195, 20);
			this.predictionPositionTextBox.TabIndex = 20;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(6, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(57, 13);
			this.label4.TabIndex = 21;
			this.label4.Text = "Prediction:";
			// 
			// balloonPositionTextBox
			// 
			this.balloonPositionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.balloonPositionTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.balloonPositionTextBox.Location = new System.Drawing.Point(69, 19);
			this.balloonPositionTextBox.Name = "balloonPositionTextBox";
			this.balloonPositionTextBox.ReadOnly = true;
			this.balloonPositionTextBox.Size = new System.Drawing.Size(195, 20);
			this.balloonPositionTextBox.TabIndex = 18;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 22);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(45, 13);
			this.label3.TabIndex = 19;
			this.label3.Text = "Balloon:";
			// 
			// label41
			// 
			this.label41.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.label41.AutoSize = true;
			this.label41.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label41.Location = new System.Drawing.Point(616, 528);
			this.label41.Name = "label41";
			this.label41.Size = new System.Drawing.Size(24, 12);
			this.label41.TabIndex = 22;
			this.label41.Text = "GPS";
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox3.Controls.Add(this.balloonAltitudeTextBox);
			this.groupBox3.Location = new System.Drawing.Point(586, 448);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(141, 53);
			this.groupBox3.TabIndex = 23;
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
			// gpsStatusPictureBox
			// 
			this.gpsStatusPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.gpsStatusPictureBox.Location = new System.Drawing.Point(643, 522);
			this.gpsStatusPictureBox.Name = "gpsStatusPictureBox";
			this.gpsStatusPictureBox.Size = new System.Drawing.Size(25, 25);
			this.gpsStatusPictureBox.TabIndex = 21;
			this.gpsStatusPictureBox.TabStop = false;
			this.gpsStatusPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.gpsStatusPictureBox_Paint);
			// 
			// zoomOutButton
			// 
			this.zoomOutButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.zoomOutButton.Image = global::SkySonde_Client.Properties.Resources.zoom_out;
			this.zoomOutButton.Location = new System.Drawing.Point(779, 417);
			this.zoomOutButton.Name = "zoomOutButton";
			this.zoomOutButton.Size = new System.Drawing.Size(35, 23);
			this.zoomOutButton.TabIndex = 25;
			this.zoomOutButton.UseVisualStyleBackColor = true;
			this.zoomOutButton.Click += new System.EventHandler(this.zoomOutButton_Click);
			// 
			// zoomInButton
			// 
			this.zoomInButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.zoomInButton.Image = global::SkySonde_Client.Properties.Resources.zoom_in;
			this.zoomInButton.Location = new System.Drawing.Point(820, 417);
			this.zoomInButton.Name = "zoomInButton";
			this.zoomInButton.Size = new System.Drawing.Size(35, 23);
			this.zoomInButton.TabIndex = 24;
			this.zoomInButton.UseVisualStyleBackColor = true;
			this.zoomInButton.Click += new System.EventHandler(this.zoomInButton_Click);
			// 
			// showPredictionCheckBox
			// 
			this.showPredictionCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.showPredictionCheckBox.AutoSize = true;
			this.showPredictionCheckBox.Checked = true;
			this.showPredictionCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showPredictionCheckBox.Enabled = false;
			this.showPredictionCheckBox.Location = new System.Drawing.Point(736, 507);
			this.showPredictionCheckBox.Name = "showPredictionCheckBox";
			this.showPredictionCheckBox.Size = new System.Drawing.Size(103, 17);
			this.showPredictionCheckBox.TabIndex = 26;
			this.showPredictionCheckBox.Text = "Show Prediction";
			this.showPredictionCheckBox.UseVisualStyleBackColor = true;
			this.showPredictionCheckBox.CheckedChanged += new System.EventHandler(this.showPredictionCheckBox_CheckedChanged);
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
			// Mapper
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(869, 555);
			this.Controls.Add(this.showPredictionCheckBox);
			this.Controls.Add(this.autoScaleCheckBox);
			this.Controls.Add(this.zoomOutButton);
			this.Controls.Add(this.zoomInButton);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.label41);
			this.Controls.Add(this.gpsStatusPictureBox);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.mapProviderComboBox);
			this.Controls.Add(this.mapZoomLevelLabel);
			this.Controls.Add(this.gMapControl1);
			this.Controls.Add(this.angleViewingPanel);
			this.Name = "Mapper";
			this.Text = "Mapper";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Mapper_FormClosing);
			this.angleViewingPanel.ResumeLayout(false);
			this.angleViewingPanel.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gpsStatusPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.CheckBox autoScaleCheckBox;
		private CompassControl directionCompass;
		private System.Windows.Forms.Label directionLabel;
		private System.Windows.Forms.Label headingLabel;
		private CompassControl headingCompass;
		private System.Windows.Forms.Panel angleViewingPanel;
		private FirstQuadAngleControl elevationAngleControl;
		private System.Windows.Forms.Label elevAngleLabel;
		private GMap.NET.WindowsForms.GMapControl gMapControl1;
		private System.Windows.Forms.Label mapZoomLevelLabel;
		private System.Windows.Forms.ComboBox mapProviderComboBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox cursorPositionTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox predictionPositionTextBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox balloonPositionTextBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label41;
		private System.Windows.Forms.PictureBox gpsStatusPictureBox;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.TextBox balloonAltitudeTextBox;
		private System.Windows.Forms.Button zoomOutButton;
		private System.Windows.Forms.Button zoomInButton;
		private System.Windows.Forms.CheckBox showPredictionCheckBox;
	}
}
