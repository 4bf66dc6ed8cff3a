namespace SkySonde_Client
{
    partial class TetherBatchProcessingForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.zedGraphControl1 = new ZedGraph.ZedGraphControl();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.pressureAltitudeSourceComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.radiosondeIDTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.flightNameTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.stationLatitudeTextBox = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.firstIMetRadioButton = new System.Windows.Forms.RadioButton();
            this.pressLogAndIMetRadioButton = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.stationAltitudeTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.stationLongitudeTextBox = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.ozoneRHCorrectionTextBox = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.ozonePumpFlowrateTextBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.ozoneCellBackgroundTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.ozoneSerialNumberTextBox = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.rawFilenameLabel = new System.Windows.Forms.Label();
            this.pressureLogFilenameLabel = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.processSingleTetherButton = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.startDateTimeLabel = new System.Windows.Forms.Label();
            this.endDateTimeLabel = new System.Windows.Forms.Label();
            this.progressLabel = new System.Windows.Forms.Label();
            this.scaleToBalloonDataButton = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // zedGraphControl1
            // 
            this.zedGraphControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.zedGraphControl1.Location = new System.Drawing.Point(-1, 0);
            this.zedGraphControl1.Name = "zedGraphControl1";
            this.zedGraphControl1.PanButtons = System.Windows.Forms.MouseButtons.None;
            this.zedGraphControl1.ScrollGrace = 0D;
            this.zedGraphControl1.ScrollMaxX = 0D;
            this.zedGraphControl1.ScrollMaxY = 0D;
            this.zedGraphControl1.ScrollMaxY2 = 0D;
            this.zedGraphControl1.ScrollMinX = 0D;
            this.zedGraphControl1.ScrollMinY = 0D;
            this.zedGraphControl1.ScrollMinY2 = 0D;
            this.zedGraphControl1.Size = new System.Drawing.Size(834, 598);
            this.zedGraphControl1.TabIndex = 0;
            this.zedGraphControl1.MouseDownEvent += new ZedGraph.ZedGraphControl.ZedMouseEventHandler(this.zedGraphControl1_MouseDownEvent);
            this.zedGraphControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.zedGraphControl1_KeyDown);
            this.zedGraphControl1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.zedGraphControl1_KeyUp);
            this.zedGraphControl1.MouseEnter += new System.EventHandler(this.zedGraphControl1_MouseEnter);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.pressureAltitudeSourceComboBox);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.radiosondeIDTextBox);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.flightNameTextBox);
            this.groupBox3.Location = new System.Drawing.Point(839, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(141, 142);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Flight/Acquisition Fields";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 94);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(128, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Pressure/Altitude Source:";
            // 
            // pressureAltitudeSourceComboBox
            // 
            this.pressureAltitudeSourceComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pressureAltitudeSourceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.pressureAltitudeSourceComboBox.Enabled = false;
            this.pressureAltitudeSourceComboBox.FormattingEnabled = true;
            this.pressureAltitudeSourceComboBox.Items.AddRange(new object[] {
            "iMet Radiosonde",
            "GPS"});
            this.pressureAltitudeSourceComboBox.Location = new System.Drawing.Point(9, 110);
            this.pressureAltitudeSourceComboBox.Name = "pressureAltitudeSourceComboBox";
            this.pressureAltitudeSourceComboBox.Size = new System.Drawing.Size(121, 21);
            this.pressureAltitudeSourceComboBox.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(81, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Radiosonde ID:";
            // 
            // radiosondeIDTextBox
            // 
            this.radiosondeIDTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radiosondeIDTextBox.Location = new System.Drawing.Point(9, 71);
            this.radiosondeIDTextBox.Name = "radiosondeIDTextBox";
            this.radiosondeIDTextBox.Size = new System.Drawing.Size(121, 20);
            this.radiosondeIDTextBox.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Flight Name:";
            // 
            // flightNameTextBox
            // 
            this.flightNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flightNameTextBox.Location = new System.Drawing.Point(9, 32);
            this.flightNameTextBox.Name = "flightNameTextBox";
            this.flightNameTextBox.Size = new System.Drawing.Size(121, 20);
            this.flightNameTextBox.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Station Latitude:";
            // 
            // stationLatitudeTextBox
            // 
            this.stationLatitudeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stationLatitudeTextBox.Location = new System.Drawing.Point(9, 32);
            this.stationLatitudeTextBox.Name = "stationLatitudeTextBox";
            this.stationLatitudeTextBox.Size = new System.Drawing.Size(121, 20);
            this.stationLatitudeTextBox.TabIndex = 0;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.firstIMetRadioButton);
            this.groupBox4.Controls.Add(this.pressLogAndIMetRadioButton);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.stationAltitudeTextBox);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.stationLongitudeTextBox);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.stationLatitudeTextBox);
            this.groupBox4.Location = new System.Drawing.Point(839, 160);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(141, 197);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Station/Surface Fields";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 133);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(109, 13);
            this.label7.TabIndex = 3;
            this.label7.Text = "Surface PTU Source:";
            // 
            // firstIMetRadioButton
            // 
            this.firstIMetRadioButton.AutoSize = true;
            this.firstIMetRadioButton.Location = new System.Drawing.Point(9, 172);
            this.firstIMetRadioButton.Name = "firstIMetRadioButton";
            this.firstIMetRadioButton.Size = new System.Drawing.Size(92, 17);
            this.firstIMetRadioButton.TabIndex = 5;
            this.firstIMetRadioButton.Text = "First iMet PTU";
            this.firstIMetRadioButton.UseVisualStyleBackColor = true;
            // 
            // pressLogAndIMetRadioButton
            // 
            this.pressLogAndIMetRadioButton.AutoSize = true;
            this.pressLogAndIMetRadioButton.Checked = true;
            this.pressLogAndIMetRadioButton.Location = new System.Drawing.Point(9, 149);
            this.pressLogAndIMetRadioButton.Name = "pressLogAndIMetRadioButton";
            this.pressLogAndIMetRadioButton.Size = new System.Drawing.Size(125, 17);
            this.pressLogAndIMetRadioButton.TabIndex = 4;
            this.pressLogAndIMetRadioButton.TabStop = true;
            this.pressLogAndIMetRadioButton.Text = "Press. Log + iMet TU";
            this.pressLogAndIMetRadioButton.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 94);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(98, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "Station Altitude [m]:";
            // 
            // stationAltitudeTextBox
            // 
            this.stationAltitudeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stationAltitudeTextBox.Location = new System.Drawing.Point(9, 110);
            this.stationAltitudeTextBox.Name = "stationAltitudeTextBox";
            this.stationAltitudeTextBox.Size = new System.Drawing.Size(121, 20);
            this.stationAltitudeTextBox.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 55);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(93, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Station Longitude:";
            // 
            // stationLongitudeTextBox
            // 
            this.stationLongitudeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stationLongitudeTextBox.Location = new System.Drawing.Point(9, 71);
            this.stationLongitudeTextBox.Name = "stationLongitudeTextBox";
            this.stationLongitudeTextBox.Size = new System.Drawing.Size(121, 20);
            this.stationLongitudeTextBox.TabIndex = 1;
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.Controls.Add(this.label11);
            this.groupBox5.Controls.Add(this.ozoneRHCorrectionTextBox);
            this.groupBox5.Controls.Add(this.label10);
            this.groupBox5.Controls.Add(this.ozonePumpFlowrateTextBox);
            this.groupBox5.Controls.Add(this.label9);
            this.groupBox5.Controls.Add(this.ozoneCellBackgroundTextBox);
            this.groupBox5.Controls.Add(this.label8);
            this.groupBox5.Controls.Add(this.ozoneSerialNumberTextBox);
            this.groupBox5.Location = new System.Drawing.Point(839, 363);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(141, 177);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Ozonesonde Fields";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 133);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(94, 13);
            this.label11.TabIndex = 9;
            this.label11.Text = "RH Correction [%]:";
            // 
            // ozoneRHCorrectionTextBox
            // 
            this.ozoneRHCorrectionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ozoneRHCorrectionTextBox.Location = new System.Drawing.Point(9, 149);
            this.ozoneRHCorrectionTextBox.Name = "ozoneRHCorrectionTextBox";
            this.ozoneRHCorrectionTextBox.Size = new System.Drawing.Size(121, 20);
            this.ozoneRHCorrectionTextBox.TabIndex = 3;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 94);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(127, 13);
            this.label10.TabIndex = 7;
            this.label10.Text = "Pump Flowrate [s/100ml]:";
            // 
            // ozonePumpFlowrateTextBox
            // 
            this.ozonePumpFlowrateTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ozonePumpFlowrateTextBox.Location = new System.Drawing.Point(9, 110);
            this.ozonePumpFlowrateTextBox.Name = "ozonePumpFlowrateTextBox";
            this.ozonePumpFlowrateTextBox.Size = new System.Drawing.Size(121, 20);
            this.ozonePumpFlowrateTextBox.TabIndex = 2;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 55);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(110, 13);
            this.label9.TabIndex = 5;
            this.label9.Text = "Cell Background [uA]:";
            // 
            // ozoneCellBackgroundTextBox
            // 
            this.ozoneCellBackgroundTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ozoneCellBackgroundTextBox.Location = new System.Drawing.Point(9, 71);
            this.ozoneCellBackgroundTextBox.Name = "ozoneCellBackgroundTextBox";
            this.ozoneCellBackgroundTextBox.Size = new System.Drawing.Size(121, 20);
            this.ozoneCellBackgroundTextBox.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 16);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(127, 13);
            this.label8.TabIndex = 3;
            this.label8.Text = "O3 Sonde Serial Number:";
            // 
            // ozoneSerialNumberTextBox
            // 
            this.ozoneSerialNumberTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ozoneSerialNumberTextBox.Location = new System.Drawing.Point(9, 32);
            this.ozoneSerialNumberTextBox.Name = "ozoneSerialNumberTextBox";
            this.ozoneSerialNumberTextBox.Size = new System.Drawing.Size(121, 20);
            this.ozoneSerialNumberTextBox.TabIndex = 0;
            // 
            // label12
            // 
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(12, 601);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(84, 13);
            this.label12.TabIndex = 4;
            this.label12.Text = "RAW Filename: ";
            // 
            // rawFilenameLabel
            // 
            this.rawFilenameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rawFilenameLabel.AutoSize = true;
            this.rawFilenameLabel.Location = new System.Drawing.Point(126, 601);
            this.rawFilenameLabel.Name = "rawFilenameLabel";
            this.rawFilenameLabel.Size = new System.Drawing.Size(64, 13);
            this.rawFilenameLabel.TabIndex = 5;
            this.rawFilenameLabel.Text = "click to load";
            this.rawFilenameLabel.Click += new System.EventHandler(this.rawFilenameLabel_Click);
            // 
            // pressureLogFilenameLabel
            // 
            this.pressureLogFilenameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pressureLogFilenameLabel.AutoSize = true;
            this.pressureLogFilenameLabel.Location = new System.Drawing.Point(126, 614);
            this.pressureLogFilenameLabel.Name = "pressureLogFilenameLabel";
            this.pressureLogFilenameLabel.Size = new System.Drawing.Size(64, 13);
            this.pressureLogFilenameLabel.TabIndex = 7;
            this.pressureLogFilenameLabel.Text = "click to load";
            this.pressureLogFilenameLabel.Click += new System.EventHandler(this.pressureLogFilenameLabel_Click);
            // 
            // label14
            // 
            this.label14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(12, 614);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(108, 13);
            this.label14.TabIndex = 6;
            this.label14.Text = "Press. Log Filename: ";
            // 
            // processSingleTetherButton
            // 
            this.processSingleTetherButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.processSingleTetherButton.Location = new System.Drawing.Point(839, 546);
            this.processSingleTetherButton.MinimumSize = new System.Drawing.Size(141, 20);
            this.processSingleTetherButton.Name = "processSingleTetherButton";
            this.processSingleTetherButton.Size = new System.Drawing.Size(141, 52);
            this.processSingleTetherButton.TabIndex = 8;
            this.processSingleTetherButton.Text = "Process Single Tether";
            this.processSingleTetherButton.UseVisualStyleBackColor = true;
            this.processSingleTetherButton.Click += new System.EventHandler(this.processSingleTetherButton_Click);
            // 
            // label13
            // 
            this.label13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(370, 601);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(100, 13);
            this.label13.TabIndex = 9;
            this.label13.Text = "START Date/Time:";
            // 
            // label15
            // 
            this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(370, 614);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(87, 13);
            this.label15.TabIndex = 10;
            this.label15.Text = "END Date/Time:";
            // 
            // startDateTimeLabel
            // 
            this.startDateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.startDateTimeLabel.AutoSize = true;
            this.startDateTimeLabel.Location = new System.Drawing.Point(476, 601);
            this.startDateTimeLabel.Name = "startDateTimeLabel";
            this.startDateTimeLabel.Size = new System.Drawing.Size(136, 13);
            this.startDateTimeLabel.TabIndex = 11;
            this.startDateTimeLabel.Text = "Hold CTRL and click graph";
            // 
            // endDateTimeLabel
            // 
            this.endDateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.endDateTimeLabel.AutoSize = true;
            this.endDateTimeLabel.Location = new System.Drawing.Point(476, 614);
            this.endDateTimeLabel.Name = "endDateTimeLabel";
            this.endDateTimeLabel.Size = new System.Drawing.Size(128, 13);
            this.endDateTimeLabel.TabIndex = 12;
            this.endDateTimeLabel.Text = "Hold ALT and click graph";
            // 
            // progressLabel
            // 
            this.progressLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.progressLabel.AutoSize = true;
            this.progressLabel.Location = new System.Drawing.Point(836, 601);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(71, 13);
            this.progressLabel.TabIndex = 13;
            this.progressLabel.Text = "Progress: n/a";
            // 
            // scaleToBalloonDataButton
            // 
            this.scaleToBalloonDataButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.scaleToBalloonDataButton.Location = new System.Drawing.Point(707, 604);
            this.scaleToBalloonDataButton.Name = "scaleToBalloonDataButton";
            this.scaleToBalloonDataButton.Size = new System.Drawing.Size(126, 23);
            this.scaleToBalloonDataButton.TabIndex = 14;
            this.scaleToBalloonDataButton.Text = "Scale to Balloon Data";
            this.scaleToBalloonDataButton.UseVisualStyleBackColor = true;
            this.scaleToBalloonDataButton.Click += new System.EventHandler(this.scaleToBalloonDataButton_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // TetherBatchProcessingForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(992, 636);
            this.Controls.Add(this.scaleToBalloonDataButton);
            this.Controls.Add(this.progressLabel);
            this.Controls.Add(this.endDateTimeLabel);
            this.Controls.Add(this.startDateTimeLabel);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.processSingleTetherButton);
            this.Controls.Add(this.pressureLogFilenameLabel);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.rawFilenameLabel);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.zedGraphControl1);
            this.Name = "TetherBatchProcessingForm";
            this.Text = "Tether Batch Processing";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.TetherBatchProcessingForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.TetherBatchProcessingForm_DragEnter);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private ZedGraph.ZedGraphControl zedGraphControl1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox pressureAltitudeSourceComboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox radiosondeIDTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox flightNameTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox stationLatitudeTextBox;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.RadioButton firstIMetRadioButton;
        private System.Windows.Forms.RadioButton pressLogAndIMetRadioButton;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox stationAltitudeTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox stationLongitudeTextBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox ozoneRHCorrectionTextBox;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox ozonePumpFlowrateTextBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox ozoneCellBackgroundTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox ozoneSerialNumberTextBox;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label rawFilenameLabel;
        private System.Windows.Forms.Label pressureLogFilenameLabel;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button processSingleTetherButton;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label startDateTimeLabel;
        private System.Windows.Forms.Label endDateTimeLabel;
        private System.Windows.Forms.Label progressLabel;
        private System.Windows.Forms.Button scaleToBalloonDataButton;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
