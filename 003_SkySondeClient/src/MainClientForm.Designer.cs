namespace SkySonde_Client
{
    partial class MainClientForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.forceFlightModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reducePlotPointsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.plotOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.plotLinesOnlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.plotSymbolsOnlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.plotSymbolsandLinesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trackBalloonOnMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadGFSWindsForPredictionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showErrorStatusLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.iMetAltitudeLabel = new System.Windows.Forms.Label();
            this.radiosondeAltitudeCheckBox = new System.Windows.Forms.CheckBox();
            this.label33 = new System.Windows.Forms.Label();
            this.iMetPressureLabel = new System.Windows.Forms.Label();
            this.radiosondePressureCheckBox = new System.Windows.Forms.CheckBox();
            this.label34 = new System.Windows.Forms.Label();
            this.iMetAirTemperatureLabel = new System.Windows.Forms.Label();
            this.iMetAirTemperatureCheckBox = new System.Windows.Forms.CheckBox();
            this.label66 = new System.Windows.Forms.Label();
            this.iMetPotentialTemperatureLabel = new System.Windows.Forms.Label();
            this.iMetPotentialTemperatureCheckBox = new System.Windows.Forms.CheckBox();
            this.label35 = new System.Windows.Forms.Label();
            this.iMetHumidityLabel = new System.Windows.Forms.Label();
            this.iMetHumidityCheckBox = new System.Windows.Forms.CheckBox();
            this.label50 = new System.Windows.Forms.Label();
            this.iMetFrostpointTemperatureLabel = new System.Windows.Forms.Label();
            this.iMetFrostpointTemperatureCheckBox = new System.Windows.Forms.CheckBox();
            this.label52 = new System.Windows.Forms.Label();
            this.iMetWaterVaporMixingRatioLabel = new System.Windows.Forms.Label();
            this.iMetWaterVaporMixingRatioCheckBox = new System.Windows.Forms.CheckBox();
            this.label53 = new System.Windows.Forms.Label();
            this.iMetTotalColumnWaterLabel = new System.Windows.Forms.Label();
            this.iMetTotalColumnWaterCheckBox = new System.Windows.Forms.CheckBox();
            this.label36 = new System.Windows.Forms.Label();
            this.iMetInternalTemperatureLabel = new System.Windows.Forms.Label();
            this.iMetInternalTemperatureCheckBox = new System.Windows.Forms.CheckBox();
            this.label38 = new System.Windows.Forms.Label();
            this.iMetBatteryVoltageLabel = new System.Windows.Forms.Label();
            this.iMetBatteryVoltageCheckBox = new System.Windows.Forms.CheckBox();
            this.label32 = new System.Windows.Forms.Label();
            this.iMetAscentRateLabel = new System.Windows.Forms.Label();
            this.iMetAscentRateCheckbox = new System.Windows.Forms.CheckBox();
            this.label69 = new System.Windows.Forms.Label();
            this.verticalDirectionPictureBox = new System.Windows.Forms.PictureBox();
            this.radiosondeGroupBox = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.ozonePartialPressureLabel = new System.Windows.Forms.Label();
            this.ozonePartialPressureCheckBox = new System.Windows.Forms.CheckBox();
            this.label37 = new System.Windows.Forms.Label();
            this.ozoneMixingRatioLabel = new System.Windows.Forms.Label();
            this.ozoneMixingRatioCheckBox = new System.Windows.Forms.CheckBox();
            this.label65 = new System.Windows.Forms.Label();
            this.ozoneTotalColumnLabel = new System.Windows.Forms.Label();
            this.ozoneTotalColumnCheckBox = new System.Windows.Forms.CheckBox();
            this.label67 = new System.Windows.Forms.Label();
            this.ozoneTotalColumnWithExtrapolationLabel = new System.Windows.Forms.Label();
            this.ozoneTotalColumnWithExtrapolationCheckBox = new System.Windows.Forms.CheckBox();
            this.label48 = new System.Windows.Forms.Label();
            this.ozoneCellCurrentLabel = new System.Windows.Forms.Label();
            this.ozoneCellCurrentCheckBox = new System.Windows.Forms.CheckBox();
            this.label47 = new System.Windows.Forms.Label();
            this.ozonePumpTemperatureLabel = new System.Windows.Forms.Label();
            this.ozonePumpTemperatureCheckBox = new System.Windows.Forms.CheckBox();
            this.label46 = new System.Windows.Forms.Label();
            this.ozonePumpCurrentLabel = new System.Windows.Forms.Label();
            this.ozonePumpCurrentCheckBox = new System.Windows.Forms.CheckBox();
            this.label45 = new System.Windows.Forms.Label();
            this.ozoneBatteryVoltageLabel = new System.Windows.Forms.Label();
            this.ozoneBatteryVoltageCheckBox = new System.Windows.Forms.CheckBox();
            this.ozonesondeGroupBox = new System.Windows.Forms.GroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label68 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.hygroFrostCoverageLabel = new System.Windows.Forms.Label();
            this.hygroFrostCoverageCheckBox = new System.Windows.Forms.CheckBox();
            this.label30 = new System.Windows.Forms.Label();
            this.hygroFilteredFrostCoverageLabel = new System.Windows.Forms.Label();
            this.hygroFilteredFrostCoverageCheckBox = new System.Windows.Forms.CheckBox();
            this.label28 = new System.Windows.Forms.Label();
            this.hygroSunlightLabel = new System.Windows.Forms.Label();
            this.hygroSunlightCheckBox = new System.Windows.Forms.CheckBox();
            this.label27 = new System.Windows.Forms.Label();
            this.hygroMirrorHeatLabel = new System.Windows.Forms.Label();
            this.hygroMirrorHeatCheckBox = new System.Windows.Forms.CheckBox();
            this.label59 = new System.Windows.Forms.Label();
            this.hygroHumidityLabel = new System.Windows.Forms.Label();
            this.hygroHumidityCheckBox = new System.Windows.Forms.CheckBox();
            this.label22 = new System.Windows.Forms.Label();
            this.hygroFrostpointTemperatureLabel = new System.Windows.Forms.Label();
            this.hygroFrostpointTemperatureCheckBox = new System.Windows.Forms.CheckBox();
            this.label21 = new System.Windows.Forms.Label();
            this.hygroWaterVaporMixingRatioLabel = new System.Windows.Forms.Label();
            this.hygroWaterVaporMixingRatioCheckBox = new System.Windows.Forms.CheckBox();
            this.label54 = new System.Windows.Forms.Label();
            this.hygroTotalColumnWaterLabel = new System.Windows.Forms.Label();
            this.hygroTotalColumnWaterCheckBox = new System.Windows.Forms.CheckBox();
            this.label23 = new System.Windows.Forms.Label();
            this.hygroOpticsBlockTemperatureLabel = new System.Windows.Forms.Label();
            this.hygroOpticsBlockTemperatureCheckBox = new System.Windows.Forms.CheckBox();
            this.label55 = new System.Windows.Forms.Label();
            this.hygroAltitudeLabel = new System.Windows.Forms.Label();
            this.hygroAltitudeCheckBox = new System.Windows.Forms.CheckBox();
            this.label24 = new System.Windows.Forms.Label();
            this.hygroPressureLabel = new System.Windows.Forms.Label();
            this.hygroPressureCheckBox = new System.Windows.Forms.CheckBox();
            this.label25 = new System.Windows.Forms.Label();
            this.hygroPressureSensorTemperatureLabel = new System.Windows.Forms.Label();
            this.hygroPressureSensorTemperatureCheckBox = new System.Windows.Forms.CheckBox();
            this.label26 = new System.Windows.Forms.Label();
            this.hygroBatteryVoltageLabel = new System.Windows.Forms.Label();
            this.hygroBatteryVoltageCheckBox = new System.Windows.Forms.CheckBox();
            this.hygroGroupBox = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.systemTimeLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.systemElapsedTimeLabel = new System.Windows.Forms.Label();
            this.timeGroupBox = new System.Windows.Forms.GroupBox();
            this.enableDataDisplayCheckBox = new System.Windows.Forms.CheckBox();
            this.enableDataPlottingCheckBox = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.gpsLatitudeLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.gpsLongitudeLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.gpsAltitudeLabel = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.gpsPressureLabel = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.gpsNumSatsLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.gpsTimeLabel = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.gpsAscentRateLabel = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.gpsWindSpeedLabel = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.gpsWindDirectionLabel = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.gpsHeadingLabel = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.gpsElevAngleLabel = new System.Windows.Forms.Label();
            this.label56 = new System.Windows.Forms.Label();
            this.gpsDistanceLabel = new System.Windows.Forms.Label();
            this.label63 = new System.Windows.Forms.Label();
            this.label60 = new System.Windows.Forms.Label();
            this.gpsLandingLatitudeLabel = new System.Windows.Forms.Label();
            this.label62 = new System.Windows.Forms.Label();
            this.gpsLandingLongitudeLabel = new System.Windows.Forms.Label();
            this.label64 = new System.Windows.Forms.Label();
            this.gpsTimeToLandingLabel = new System.Windows.Forms.Label();
            this.gpsGroupBox = new System.Windows.Forms.GroupBox();
            this.label61 = new System.Windows.Forms.Label();
            this.ptuStatusPictureBox = new System.Windows.Forms.PictureBox();
            this.label39 = new System.Windows.Forms.Label();
            this.ptuxStatusPictureBox = new System.Windows.Forms.PictureBox();
            this.label40 = new System.Windows.Forms.Label();
            this.gpsStatusPictureBox = new System.Windows.Forms.PictureBox();
            this.label41 = new System.Windows.Forms.Label();
            this.gpsxStatusPictureBox = new System.Windows.Forms.PictureBox();
            this.label42 = new System.Windows.Forms.Label();
            this.o3StatusPictureBox = new System.Windows.Forms.PictureBox();
            this.label43 = new System.Windows.Forms.Label();
            this.h2oStatusPictureBox = new System.Windows.Forms.PictureBox();
            this.label44 = new System.Windows.Forms.Label();
            this.otherStatusPictureBox = new System.Windows.Forms.PictureBox();
            this.label70 = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.gpsNMEAOutputSerialPort = new System.IO.Ports.SerialPort(this.components);
            this.menuStrip1.SuspendLayout();
            this.radiosondeGroupBox.SuspendLayout();
            this.ozonesondeGroupBox.SuspendLayout();
            this.hygroGroupBox.SuspendLayout();
            this.timeGroupBox.SuspendLayout();
            this.gpsGroupBox.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.verticalDirectionPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptuStatusPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptuxStatusPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpsStatusPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpsxStatusPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.o3StatusPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.h2oStatusPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.otherStatusPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1016, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.quitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // quitToolStripMenuItem
            // 
            this.quitToolStripMenuItem.Name = "quitToolStripMenuItem";
            this.quitToolStripMenuItem.Size = new System.Drawing.Size(97, 22);
            this.quitToolStripMenuItem.Text = "Quit";
            this.quitToolStripMenuItem.Click += new System.EventHandler(this.quitToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.forceFlightModeToolStripMenuItem,
            this.reducePlotPointsToolStripMenuItem,
            this.plotOptionsToolStripMenuItem,
            this.trackBalloonOnMapToolStripMenuItem,
            this.downloadGFSWindsForPredictionToolStripMenuItem,
            this.showErrorStatusLogToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.optionsToolStripMenuItem.Text = "Options";
            // 
            // forceFlightModeToolStripMenuItem
            // 
            this.forceFlightModeToolStripMenuItem.Enabled = false;
            this.forceFlightModeToolStripMenuItem.Name = "forceFlightModeToolStripMenuItem";
            this.forceFlightModeToolStripMenuItem.Size = new System.Drawing.Size(262, 22);
            this.forceFlightModeToolStripMenuItem.Text = "Force Flight Mode";
            this.forceFlightModeToolStripMenuItem.Click += new System.EventHandler(this.forceFlightModeToolStripMenuItem_Click);
            // 
            // reducePlotPointsToolStripMenuItem
            // 
            this.reducePlotPointsToolStripMenuItem.Name = "reducePlotPointsToolStripMenuItem";
            this.reducePlotPointsToolStripMenuItem.Size = new System.Drawing.Size(262, 22);
            this.reducePlotPointsToolStripMenuItem.Text = "Reduce Plot Points";
            this.reducePlotPointsToolStripMenuItem.Click += new System.EventHandler(this.reducePlotPointsToolStripMenuItem_Click);
            // 
            // plotOptionsToolStripMenuItem
            // 
            this.plotOptionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.plotLinesOnlyToolStripMenuItem,
            this.plotSymbolsOnlyToolStripMenuItem,
            this.plotSymbolsandLinesToolStripMenuItem});
            this.plotOptionsToolStripMenuItem.Name = "plotOptionsToolStripMenuItem";
            this.plotOptionsToolStripMenuItem.Size = new System.Drawing.Size(262, 22);
            this.plotOptionsToolStripMenuItem.Text = "Plot Options";
            // 
            // plotLinesOnlyToolStripMenuItem
            // 
            this.plotLinesOnlyToolStripMenuItem.Checked = true;
            this.plotLinesOnlyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.plotLinesOnlyToolStripMenuItem.Name = "plotLinesOnlyToolStripMenuItem";
            this.plotLinesOnlyToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.plotLinesOnlyToolStripMenuItem.Text = "Lines Only";
            this.plotLinesOnlyToolStripMenuItem.Click += new System.EventHandler(this.plotLinesOnlyToolStripMenuItem_Click);
            // 
            // plotSymbolsOnlyToolStripMenuItem
            // 
            this.plotSymbolsOnlyToolStripMenuItem.Name = "plotSymbolsOnlyToolStripMenuItem";
            this.plotSymbolsOnlyToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.plotSymbolsOnlyToolStripMenuItem.Text = "Symbols Only";
            this.plotSymbolsOnlyToolStripMenuItem.Click += new System.EventHandler(this.plotSymbolsOnlyToolStripMenuItem_Click);
            // 
            // plotSymbolsandLinesToolStripMenuItem
            // 
            this.plotSymbolsandLinesToolStripMenuItem.Name = "plotSymbolsandLinesToolStripMenuItem";
            this.plotSymbolsandLinesToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.plotSymbolsandLinesToolStripMenuItem.Text = "Symbols and Lines";
            this.plotSymbolsandLinesToolStripMenuItem.Click += new System.EventHandler(this.plotSymbolsandLinesToolStripMenuItem_Click);
            // 
            // trackBalloonOnMapToolStripMenuItem
            // 
            this.trackBalloonOnMapToolStripMenuItem.Name = "trackBalloonOnMapToolStripMenuItem";
            this.trackBalloonOnMapToolStripMenuItem.Size = new System.Drawing.Size(262, 22);
            this.trackBalloonOnMapToolStripMenuItem.Text = "Track Balloon on Map";
            this.trackBalloonOnMapToolStripMenuItem.Click += new System.EventHandler(this.trackBalloonOnMapToolStripMenuItem_Click);
            // 
            // downloadGFSWindsForPredictionToolStripMenuItem
            // 
            this.downloadGFSWindsForPredictionToolStripMenuItem.Name = "downloadGFSWindsForPredictionToolStripMenuItem";
            this.downloadGFSWindsForPredictionToolStripMenuItem.Size = new System.Drawing.Size(262, 22);
            this.downloadGFSWindsForPredictionToolStripMenuItem.Text = "Download GFS Winds for Prediction";
            this.downloadGFSWindsForPredictionToolStripMenuItem.Click += new System.EventHandler(this.downloadGFSWindsForPredictionToolStripMenuItem_Click);
            // 
            // showErrorStatusLogToolStripMenuItem
            // 
            this.showErrorStatusLogToolStripMenuItem.Name = "showErrorStatusLogToolStripMenuItem";
            this.showErrorStatusLogToolStripMenuItem.Size = new System.Drawing.Size(262, 22);
            this.showErrorStatusLogToolStripMenuItem.Text = "Show Error/Status Log";
            this.showErrorStatusLogToolStripMenuItem.Click += new System.EventHandler(this.showErrorStatusLogToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.aboutToolStripMenuItem.Text = "About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // radiosondeGroupBox
            // 
            this.radiosondeGroupBox.Controls.Add(this.label13);
            this.radiosondeGroupBox.Controls.Add(this.label14);
            this.radiosondeGroupBox.Controls.Add(this.label51);
            this.radiosondeGroupBox.Controls.Add(this.iMetAltitudeLabel);
            this.radiosondeGroupBox.Controls.Add(this.radiosondeAltitudeCheckBox);
            this.radiosondeGroupBox.Controls.Add(this.label33);
            this.radiosondeGroupBox.Controls.Add(this.iMetPressureLabel);
            this.radiosondeGroupBox.Controls.Add(this.radiosondePressureCheckBox);
            this.radiosondeGroupBox.Controls.Add(this.label34);
            this.radiosondeGroupBox.Controls.Add(this.iMetAirTemperatureLabel);
            this.radiosondeGroupBox.Controls.Add(this.iMetAirTemperatureCheckBox);
            this.radiosondeGroupBox.Controls.Add(this.label66);
            this.radiosondeGroupBox.Controls.Add(this.iMetPotentialTemperatureLabel);
            this.radiosondeGroupBox.Controls.Add(this.iMetPotentialTemperatureCheckBox);
            this.radiosondeGroupBox.Controls.Add(this.label35);
            this.radiosondeGroupBox.Controls.Add(this.iMetHumidityLabel);
            this.radiosondeGroupBox.Controls.Add(this.iMetHumidityCheckBox);
            this.radiosondeGroupBox.Controls.Add(this.label50);
            this.radiosondeGroupBox.Controls.Add(this.iMetFrostpointTemperatureLabel);
            this.radiosondeGroupBox.Controls.Add(this.iMetFrostpointTemperatureCheckBox);
            this.radiosondeGroupBox.Controls.Add(this.label52);
            this.radiosondeGroupBox.Controls.Add(this.iMetWaterVaporMixingRatioLabel);
            this.radiosondeGroupBox.Controls.Add(this.iMetWaterVaporMixingRatioCheckBox);
            this.radiosondeGroupBox.Controls.Add(this.label53);
            this.radiosondeGroupBox.Controls.Add(this.iMetTotalColumnWaterLabel);
            this.radiosondeGroupBox.Controls.Add(this.iMetTotalColumnWaterCheckBox);
            this.radiosondeGroupBox.Controls.Add(this.label36);
            this.radiosondeGroupBox.Controls.Add(this.iMetInternalTemperatureLabel);
            this.radiosondeGroupBox.Controls.Add(this.iMetInternalTemperatureCheckBox);
            this.radiosondeGroupBox.Controls.Add(this.label38);
            this.radiosondeGroupBox.Controls.Add(this.iMetBatteryVoltageLabel);
            this.radiosondeGroupBox.Controls.Add(this.iMetBatteryVoltageCheckBox);
            this.radiosondeGroupBox.Controls.Add(this.label32);
            this.radiosondeGroupBox.Controls.Add(this.iMetAscentRateLabel);
            this.radiosondeGroupBox.Controls.Add(this.iMetAscentRateCheckbox);
            this.radiosondeGroupBox.Controls.Add(this.label69);
            this.radiosondeGroupBox.Controls.Add(this.verticalDirectionPictureBox);
            this.radiosondeGroupBox.Location = new System.Drawing.Point(12, 32);
            this.radiosondeGroupBox.Name = "radiosondeGroupBox";
            this.radiosondeGroupBox.Size = new System.Drawing.Size(340, 310);
            this.radiosondeGroupBox.TabIndex = 38;
            this.radiosondeGroupBox.TabStop = false;
            this.radiosondeGroupBox.Text = "Radiosonde Plots";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(269, 18);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(33, 13);
            this.label13.TabIndex = 1;
            this.label13.Text = "Value";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(307, 18);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(26, 13);
            this.label14.TabIndex = 2;
            this.label14.Text = "Plot";
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(8, 38);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(76, 13);
            this.label51.TabIndex = 3;
            this.label51.Text = "Altitude [m]";
            // 
            // iMetAltitudeLabel
            // 
            this.iMetAltitudeLabel.Location = new System.Drawing.Point(235, 38);
            this.iMetAltitudeLabel.Name = "iMetAltitudeLabel";
            this.iMetAltitudeLabel.Size = new System.Drawing.Size(70, 13);
            this.iMetAltitudeLabel.TabIndex = 4;
            this.iMetAltitudeLabel.Text = "---";
            this.iMetAltitudeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // radiosondeAltitudeCheckBox
            // 
            this.radiosondeAltitudeCheckBox.AutoSize = true;
            this.radiosondeAltitudeCheckBox.Location = new System.Drawing.Point(315, 38);
            this.radiosondeAltitudeCheckBox.Name = "radiosondeAltitudeCheckBox";
            this.radiosondeAltitudeCheckBox.Size = new System.Drawing.Size(15, 14);
            this.radiosondeAltitudeCheckBox.TabIndex = 5;
            this.radiosondeAltitudeCheckBox.UseVisualStyleBackColor = true;
            this.radiosondeAltitudeCheckBox.CheckedChanged += new System.EventHandler(this.radiosondeAltitudeCheckBox_CheckedChanged);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(8, 60);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(88, 13);
            this.label33.TabIndex = 6;
            this.label33.Text = "Pressure [hPa]";
            // 
            // iMetPressureLabel
            // 
            this.iMetPressureLabel.Location = new System.Drawing.Point(235, 60);
            this.iMetPressureLabel.Name = "iMetPressureLabel";
            this.iMetPressureLabel.Size = new System.Drawing.Size(70, 13);
            this.iMetPressureLabel.TabIndex = 7;
            this.iMetPressureLabel.Text = "---";
            this.iMetPressureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // radiosondePressureCheckBox
            // 
            this.radiosondePressureCheckBox.AutoSize = true;
            this.radiosondePressureCheckBox.Location = new System.Drawing.Point(315, 60);
            this.radiosondePressureCheckBox.Name = "radiosondePressureCheckBox";
            this.radiosondePressureCheckBox.Size = new System.Drawing.Size(15, 14);
            this.radiosondePressureCheckBox.TabIndex = 8;
            this.radiosondePressureCheckBox.UseVisualStyleBackColor = true;
            this.radiosondePressureCheckBox.CheckedChanged += new System.EventHandler(this.iMetPressureCheckBox_CheckedChanged);
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(8, 82);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(144, 13);
            this.label34.TabIndex = 9;
            this.label34.Text = "Air Temperature [deg C]";
            // 
            // iMetAirTemperatureLabel
            // 
            this.iMetAirTemperatureLabel.Location = new System.Drawing.Point(235, 82);
            this.iMetAirTemperatureLabel.Name = "iMetAirTemperatureLabel";
            this.iMetAirTemperatureLabel.Size = new System.Drawing.Size(70, 13);
            this.iMetAirTemperatureLabel.TabIndex = 10;
            this.iMetAirTemperatureLabel.Text = "---";
            this.iMetAirTemperatureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // iMetAirTemperatureCheckBox
            // 
            this.iMetAirTemperatureCheckBox.AutoSize = true;
            this.iMetAirTemperatureCheckBox.Location = new System.Drawing.Point(315, 82);
            this.iMetAirTemperatureCheckBox.Name = "iMetAirTemperatureCheckBox";
            this.iMetAirTemperatureCheckBox.Size = new System.Drawing.Size(15, 14);
            this.iMetAirTemperatureCheckBox.TabIndex = 11;
            this.iMetAirTemperatureCheckBox.UseVisualStyleBackColor = true;
            this.iMetAirTemperatureCheckBox.CheckedChanged += new System.EventHandler(this.iMetAirTemperatureCheckBox_CheckedChanged);
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.Location = new System.Drawing.Point(8, 104);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(157, 13);
            this.label66.TabIndex = 12;
            this.label66.Text = "Potential Temperature [K]";
            // 
            // iMetPotentialTemperatureLabel
            // 
            this.iMetPotentialTemperatureLabel.Location = new System.Drawing.Point(235, 104);
            this.iMetPotentialTemperatureLabel.Name = "iMetPotentialTemperatureLabel";
            this.iMetPotentialTemperatureLabel.Size = new System.Drawing.Size(70, 13);
            this.iMetPotentialTemperatureLabel.TabIndex = 13;
            this.iMetPotentialTemperatureLabel.Text = "---";
            this.iMetPotentialTemperatureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // iMetPotentialTemperatureCheckBox
            // 
            this.iMetPotentialTemperatureCheckBox.AutoSize = true;
            this.iMetPotentialTemperatureCheckBox.Location = new System.Drawing.Point(315, 104);
            this.iMetPotentialTemperatureCheckBox.Name = "iMetPotentialTemperatureCheckBox";
            this.iMetPotentialTemperatureCheckBox.Size = new System.Drawing.Size(15, 14);
            this.iMetPotentialTemperatureCheckBox.TabIndex = 14;
            this.iMetPotentialTemperatureCheckBox.UseVisualStyleBackColor = true;
            this.iMetPotentialTemperatureCheckBox.CheckedChanged += new System.EventHandler(this.iMetPotentialTemperatureCheckBox_CheckedChanged);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(8, 126);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(132, 13);
            this.label35.TabIndex = 15;
            this.label35.Text = "Relative Humidity [%]";
            // 
            // iMetHumidityLabel
            // 
            this.iMetHumidityLabel.Location = new System.Drawing.Point(235, 126);
            this.iMetHumidityLabel.Name = "iMetHumidityLabel";
            this.iMetHumidityLabel.Size = new System.Drawing.Size(70, 13);
            this.iMetHumidityLabel.TabIndex = 16;
            this.iMetHumidityLabel.Text = "---";
            this.iMetHumidityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // iMetHumidityCheckBox
            // 
            this.iMetHumidityCheckBox.AutoSize = true;
            this.iMetHumidityCheckBox.Location = new System.Drawing.Point(315, 126);
            this.iMetHumidityCheckBox.Name = "iMetHumidityCheckBox";
            this.iMetHumidityCheckBox.Size = new System.Drawing.Size(15, 14);
            this.iMetHumidityCheckBox.TabIndex = 17;
            this.iMetHumidityCheckBox.UseVisualStyleBackColor = true;
            this.iMetHumidityCheckBox.CheckedChanged += new System.EventHandler(this.iMetHumidityCheckBox_CheckedChanged);
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(8, 148);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(119, 13);
            this.label50.TabIndex = 18;
            this.label50.Text = "Frost Point [deg C]";
            // 
            // iMetFrostpointTemperatureLabel
            // 
            this.iMetFrostpointTemperatureLabel.Location = new System.Drawing.Point(235, 148);
            this.iMetFrostpointTemperatureLabel.Name = "iMetFrostpointTemperatureLabel";
            this.iMetFrostpointTemperatureLabel.Size = new System.Drawing.Size(70, 13);
            this.iMetFrostpointTemperatureLabel.TabIndex = 19;
            this.iMetFrostpointTemperatureLabel.Text = "---";
            this.iMetFrostpointTemperatureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // iMetFrostpointTemperatureCheckBox
            // 
            this.iMetFrostpointTemperatureCheckBox.AutoSize = true;
            this.iMetFrostpointTemperatureCheckBox.Location = new System.Drawing.Point(315, 148);
            this.iMetFrostpointTemperatureCheckBox.Name = "iMetFrostpointTemperatureCheckBox";
            this.iMetFrostpointTemperatureCheckBox.Size = new System.Drawing.Size(15, 14);
            this.iMetFrostpointTemperatureCheckBox.TabIndex = 20;
            this.iMetFrostpointTemperatureCheckBox.UseVisualStyleBackColor = true;
            this.iMetFrostpointTemperatureCheckBox.CheckedChanged += new System.EventHandler(this.iMetFrostpointTemperatureCheckBox_CheckedChanged);
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(8, 170);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(194, 13);
            this.label52.TabIndex = 21;
            this.label52.Text = "Water Vapor Mixing Ratio [ppmv]";
            // 
            // iMetWaterVaporMixingRatioLabel
            // 
            this.iMetWaterVaporMixingRatioLabel.Location = new System.Drawing.Point(235, 170);
            this.iMetWaterVaporMixingRatioLabel.Name = "iMetWaterVaporMixingRatioLabel";
            this.iMetWaterVaporMixingRatioLabel.Size = new System.Drawing.Size(70, 13);
            this.iMetWaterVaporMixingRatioLabel.TabIndex = 22;
            this.iMetWaterVaporMixingRatioLabel.Text = "---";
            this.iMetWaterVaporMixingRatioLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // iMetWaterVaporMixingRatioCheckBox
            // 
            this.iMetWaterVaporMixingRatioCheckBox.AutoSize = true;
            this.iMetWaterVaporMixingRatioCheckBox.Location = new System.Drawing.Point(315, 170);
            this.iMetWaterVaporMixingRatioCheckBox.Name = "iMetWaterVaporMixingRatioCheckBox";
            this.iMetWaterVaporMixingRatioCheckBox.Size = new System.Drawing.Size(15, 14);
            this.iMetWaterVaporMixingRatioCheckBox.TabIndex = 23;
            this.iMetWaterVaporMixingRatioCheckBox.UseVisualStyleBackColor = true;
            this.iMetWaterVaporMixingRatioCheckBox.CheckedChanged += new System.EventHandler(this.iMetWaterVaporMixingRatioCheckBox_CheckedChanged);
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(8, 192);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(144, 13);
            this.label53.TabIndex = 24;
            this.label53.Text = "Total Column Water [mm]";
            // 
            // iMetTotalColumnWaterLabel
            // 
            this.iMetTotalColumnWaterLabel.Location = new System.Drawing.Point(235, 192);
            this.iMetTotalColumnWaterLabel.Name = "iMetTotalColumnWaterLabel";
            this.iMetTotalColumnWaterLabel.Size = new System.Drawing.Size(70, 13);
            this.iMetTotalColumnWaterLabel.TabIndex = 25;
            this.iMetTotalColumnWaterLabel.Text = "---";
            this.iMetTotalColumnWaterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // iMetTotalColumnWaterCheckBox
            // 
            this.iMetTotalColumnWaterCheckBox.AutoSize = true;
            this.iMetTotalColumnWaterCheckBox.Location = new System.Drawing.Point(315, 192);
            this.iMetTotalColumnWaterCheckBox.Name = "iMetTotalColumnWaterCheckBox";
            this.iMetTotalColumnWaterCheckBox.Size = new System.Drawing.Size(15, 14);
            this.iMetTotalColumnWaterCheckBox.TabIndex = 26;
            this.iMetTotalColumnWaterCheckBox.UseVisualStyleBackColor = true;
            this.iMetTotalColumnWaterCheckBox.CheckedChanged += new System.EventHandler(this.iMetTotalColumnWaterCheckBox_CheckedChanged);
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(8, 214);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(175, 13);
            this.label36.TabIndex = 27;
            this.label36.Text = "Internal Temperature [deg C]";
            // 
            // iMetInternalTemperatureLabel
            // 
            this.iMetInternalTemperatureLabel.Location = new System.Drawing.Point(235, 214);
            this.iMetInternalTemperatureLabel.Name = "iMetInternalTemperatureLabel";
            this.iMetInternalTemperatureLabel.Size = new System.Drawing.Size(70, 13);
            this.iMetInternalTemperatureLabel.TabIndex = 28;
            this.iMetInternalTemperatureLabel.Text = "---";
            this.iMetInternalTemperatureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // iMetInternalTemperatureCheckBox
            // 
            this.iMetInternalTemperatureCheckBox.AutoSize = true;
            this.iMetInternalTemperatureCheckBox.Location = new System.Drawing.Point(315, 214);
            this.iMetInternalTemperatureCheckBox.Name = "iMetInternalTemperatureCheckBox";
            this.iMetInternalTemperatureCheckBox.Size = new System.Drawing.Size(15, 14);
            this.iMetInternalTemperatureCheckBox.TabIndex = 29;
            this.iMetInternalTemperatureCheckBox.UseVisualStyleBackColor = true;
            this.iMetInternalTemperatureCheckBox.CheckedChanged += new System.EventHandler(this.iMetInternalTemperatureCheckBox_CheckedChanged);
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(8, 236);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(119, 13);
            this.label38.TabIndex = 30;
            this.label38.Text = "Battery Voltage [V]";
            // 
            // iMetBatteryVoltageLabel
            // 
            this.iMetBatteryVoltageLabel.Location = new System.Drawing.Point(235, 236);
            this.iMetBatteryVoltageLabel.Name = "iMetBatteryVoltageLabel";
            this.iMetBatteryVoltageLabel.Size = new System.Drawing.Size(70, 13);
            this.iMetBatteryVoltageLabel.TabIndex = 31;
            this.iMetBatteryVoltageLabel.Text = "---";
            this.iMetBatteryVoltageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // iMetBatteryVoltageCheckBox
            // 
            this.iMetBatteryVoltageCheckBox.AutoSize = true;
            this.iMetBatteryVoltageCheckBox.Location = new System.Drawing.Point(315, 236);
            this.iMetBatteryVoltageCheckBox.Name = "iMetBatteryVoltageCheckBox";
            this.iMetBatteryVoltageCheckBox.Size = new System.Drawing.Size(15, 14);
            this.iMetBatteryVoltageCheckBox.TabIndex = 32;
            this.iMetBatteryVoltageCheckBox.UseVisualStyleBackColor = true;
            this.iMetBatteryVoltageCheckBox.CheckedChanged += new System.EventHandler(this.iMetBatteryVoltageCheckBox_CheckedChanged);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(8, 258);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(107, 13);
            this.label32.TabIndex = 33;
            this.label32.Text = "Ascent Rate [m/s]";
            // 
            // iMetAscentRateLabel
            // 
            this.iMetAscentRateLabel.Location = new System.Drawing.Point(235, 258);
            this.iMetAscentRateLabel.Name = "iMetAscentRateLabel";
            this.iMetAscentRateLabel.Size = new System.Drawing.Size(70, 13);
            this.iMetAscentRateLabel.TabIndex = 34;
            this.iMetAscentRateLabel.Text = "---";
            this.iMetAscentRateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // iMetAscentRateCheckbox
            // 
            this.iMetAscentRateCheckbox.AutoSize = true;
            this.iMetAscentRateCheckbox.Location = new System.Drawing.Point(315, 258);
            this.iMetAscentRateCheckbox.Name = "iMetAscentRateCheckbox";
            this.iMetAscentRateCheckbox.Size = new System.Drawing.Size(15, 14);
            this.iMetAscentRateCheckbox.TabIndex = 35;
            this.iMetAscentRateCheckbox.UseVisualStyleBackColor = true;
            this.iMetAscentRateCheckbox.CheckedChanged += new System.EventHandler(this.iMetAscentRateCheckbox_CheckedChanged);
            // 
            // label69
            // 
            this.label69.AutoSize = true;
            this.label69.Location = new System.Drawing.Point(8, 285);
            this.label69.Name = "label69";
            this.label69.Size = new System.Drawing.Size(113, 13);
            this.label69.TabIndex = 36;
            this.label69.Text = "Vertical Direction";
            // 
            // verticalDirectionPictureBox
            // 
            this.verticalDirectionPictureBox.Location = new System.Drawing.Point(281, 280);
            this.verticalDirectionPictureBox.Name = "verticalDirectionPictureBox";
            this.verticalDirectionPictureBox.Size = new System.Drawing.Size(24, 24);
            this.verticalDirectionPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.verticalDirectionPictureBox.TabIndex = 37;
            this.verticalDirectionPictureBox.TabStop = false;
            this.verticalDirectionPictureBox.Visible = false;
            // 
            // ozonesondeGroupBox
            // 
            this.ozonesondeGroupBox.Controls.Add(this.label15);
            this.ozonesondeGroupBox.Controls.Add(this.label16);
            this.ozonesondeGroupBox.Controls.Add(this.label49);
            this.ozonesondeGroupBox.Controls.Add(this.ozonePartialPressureLabel);
            this.ozonesondeGroupBox.Controls.Add(this.ozonePartialPressureCheckBox);
            this.ozonesondeGroupBox.Controls.Add(this.label37);
            this.ozonesondeGroupBox.Controls.Add(this.ozoneMixingRatioLabel);
            this.ozonesondeGroupBox.Controls.Add(this.ozoneMixingRatioCheckBox);
            this.ozonesondeGroupBox.Controls.Add(this.label65);
            this.ozonesondeGroupBox.Controls.Add(this.ozoneTotalColumnLabel);
            this.ozonesondeGroupBox.Controls.Add(this.ozoneTotalColumnCheckBox);
            this.ozonesondeGroupBox.Controls.Add(this.label67);
            this.ozonesondeGroupBox.Controls.Add(this.ozoneTotalColumnWithExtrapolationLabel);
            this.ozonesondeGroupBox.Controls.Add(this.ozoneTotalColumnWithExtrapolationCheckBox);
            this.ozonesondeGroupBox.Controls.Add(this.label48);
            this.ozonesondeGroupBox.Controls.Add(this.ozoneCellCurrentLabel);
            this.ozonesondeGroupBox.Controls.Add(this.ozoneCellCurrentCheckBox);
            this.ozonesondeGroupBox.Controls.Add(this.label47);
            this.ozonesondeGroupBox.Controls.Add(this.ozonePumpTemperatureLabel);
            this.ozonesondeGroupBox.Controls.Add(this.ozonePumpTemperatureCheckBox);
            this.ozonesondeGroupBox.Controls.Add(this.label46);
            this.ozonesondeGroupBox.Controls.Add(this.ozonePumpCurrentLabel);
            this.ozonesondeGroupBox.Controls.Add(this.ozonePumpCurrentCheckBox);
            this.ozonesondeGroupBox.Controls.Add(this.label45);
            this.ozonesondeGroupBox.Controls.Add(this.ozoneBatteryVoltageLabel);
            this.ozonesondeGroupBox.Controls.Add(this.ozoneBatteryVoltageCheckBox);
            this.ozonesondeGroupBox.Location = new System.Drawing.Point(12, 348);
            this.ozonesondeGroupBox.Name = "ozonesondeGroupBox";
            this.ozonesondeGroupBox.Size = new System.Drawing.Size(340, 218);
            this.ozonesondeGroupBox.TabIndex = 65;
            this.ozonesondeGroupBox.TabStop = false;
            this.ozonesondeGroupBox.Text = "Ozonesonde Plots";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(269, 18);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(33, 13);
            this.label15.TabIndex = 39;
            this.label15.Text = "Value";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(307, 18);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(26, 13);
            this.label16.TabIndex = 40;
            this.label16.Text = "Plot";
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(8, 38);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(138, 13);
            this.label49.TabIndex = 41;
            this.label49.Text = "Partial Pressure [mPa]";
            // 
            // ozonePartialPressureLabel
            // 
            this.ozonePartialPressureLabel.Location = new System.Drawing.Point(235, 38);
            this.ozonePartialPressureLabel.Name = "ozonePartialPressureLabel";
            this.ozonePartialPressureLabel.Size = new System.Drawing.Size(70, 13);
            this.ozonePartialPressureLabel.TabIndex = 42;
            this.ozonePartialPressureLabel.Text = "---";
            this.ozonePartialPressureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ozonePartialPressureCheckBox
            // 
            this.ozonePartialPressureCheckBox.AutoSize = true;
            this.ozonePartialPressureCheckBox.Location = new System.Drawing.Point(315, 38);
            this.ozonePartialPressureCheckBox.Name = "ozonePartialPressureCheckBox";
            this.ozonePartialPressureCheckBox.Size = new System.Drawing.Size(15, 14);
            this.ozonePartialPressureCheckBox.TabIndex = 43;
            this.ozonePartialPressureCheckBox.UseVisualStyleBackColor = true;
            this.ozonePartialPressureCheckBox.CheckedChanged += new System.EventHandler(this.ozonePartialPressureCheckBox_CheckedChanged);
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(8, 60);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(119, 13);
            this.label37.TabIndex = 44;
            this.label37.Text = "Mixing Ratio [ppmv]";
            // 
            // ozoneMixingRatioLabel
            // 
            this.ozoneMixingRatioLabel.Location = new System.Drawing.Point(235, 60);
            this.ozoneMixingRatioLabel.Name = "ozoneMixingRatioLabel";
            this.ozoneMixingRatioLabel.Size = new System.Drawing.Size(70, 13);
            this.ozoneMixingRatioLabel.TabIndex = 45;
            this.ozoneMixingRatioLabel.Text = "---";
            this.ozoneMixingRatioLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ozoneMixingRatioCheckBox
            // 
            this.ozoneMixingRatioCheckBox.AutoSize = true;
            this.ozoneMixingRatioCheckBox.Location = new System.Drawing.Point(315, 60);
            this.ozoneMixingRatioCheckBox.Name = "ozoneMixingRatioCheckBox";
            this.ozoneMixingRatioCheckBox.Size = new System.Drawing.Size(15, 14);
            this.ozoneMixingRatioCheckBox.TabIndex = 46;
            this.ozoneMixingRatioCheckBox.UseVisualStyleBackColor = true;
            this.ozoneMixingRatioCheckBox.CheckedChanged += new System.EventHandler(this.OzoneMixingRatioCheckBox_CheckedChanged);
            // 
            // label65
            // 
            this.label65.AutoSize = true;
            this.label65.Location = new System.Drawing.Point(8, 82);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(107, 13);
            this.label65.TabIndex = 47;
            this.label65.Text = "Total Column [DU]";
            // 
            // ozoneTotalColumnLabel
            // 
            this.ozoneTotalColumnLabel.Location = new System.Drawing.Point(235, 82);
            this.ozoneTotalColumnLabel.Name = "ozoneTotalColumnLabel";
            this.ozoneTotalColumnLabel.Size = new System.Drawing.Size(70, 13);
            this.ozoneTotalColumnLabel.TabIndex = 48;
            this.ozoneTotalColumnLabel.Text = "---";
            this.ozoneTotalColumnLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ozoneTotalColumnCheckBox
            // 
            this.ozoneTotalColumnCheckBox.AutoSize = true;
            this.ozoneTotalColumnCheckBox.Location = new System.Drawing.Point(315, 82);
            this.ozoneTotalColumnCheckBox.Name = "ozoneTotalColumnCheckBox";
            this.ozoneTotalColumnCheckBox.Size = new System.Drawing.Size(15, 14);
            this.ozoneTotalColumnCheckBox.TabIndex = 49;
            this.ozoneTotalColumnCheckBox.UseVisualStyleBackColor = true;
            this.ozoneTotalColumnCheckBox.CheckedChanged += new System.EventHandler(this.ozoneTotalColumnCheckBox_CheckedChanged);
            // 
            // label67
            // 
            this.label67.AutoSize = true;
            this.label67.Location = new System.Drawing.Point(8, 104);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(194, 13);
            this.label67.TabIndex = 50;
            this.label67.Text = "Total Column, Extrapolated [DU]";
            // 
            // ozoneTotalColumnWithExtrapolationLabel
            // 
            this.ozoneTotalColumnWithExtrapolationLabel.Location = new System.Drawing.Point(235, 104);
            this.ozoneTotalColumnWithExtrapolationLabel.Name = "ozoneTotalColumnWithExtrapolationLabel";
            this.ozoneTotalColumnWithExtrapolationLabel.Size = new System.Drawing.Size(70, 13);
            this.ozoneTotalColumnWithExtrapolationLabel.TabIndex = 51;
            this.ozoneTotalColumnWithExtrapolationLabel.Text = "---";
            this.ozoneTotalColumnWithExtrapolationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ozoneTotalColumnWithExtrapolationCheckBox
            // 
            this.ozoneTotalColumnWithExtrapolationCheckBox.AutoSize = true;
            this.ozoneTotalColumnWithExtrapolationCheckBox.Location = new System.Drawing.Point(315, 104);
            this.ozoneTotalColumnWithExtrapolationCheckBox.Name = "ozoneTotalColumnWithExtrapolationCheckBox";
            this.ozoneTotalColumnWithExtrapolationCheckBox.Size = new System.Drawing.Size(15, 14);
            this.ozoneTotalColumnWithExtrapolationCheckBox.TabIndex = 52;
            this.ozoneTotalColumnWithExtrapolationCheckBox.UseVisualStyleBackColor = true;
            this.ozoneTotalColumnWithExtrapolationCheckBox.CheckedChanged += new System.EventHandler(this.ozoneTotalColumnWithExtrapolationCheckBox_CheckedChanged);
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(8, 126);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(107, 13);
            this.label48.TabIndex = 53;
            this.label48.Text = "Cell Current [uA]";
            // 
            // ozoneCellCurrentLabel
            // 
            this.ozoneCellCurrentLabel.Location = new System.Drawing.Point(235, 126);
            this.ozoneCellCurrentLabel.Name = "ozoneCellCurrentLabel";
            this.ozoneCellCurrentLabel.Size = new System.Drawing.Size(70, 13);
            this.ozoneCellCurrentLabel.TabIndex = 54;
            this.ozoneCellCurrentLabel.Text = "---";
            this.ozoneCellCurrentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ozoneCellCurrentCheckBox
            // 
            this.ozoneCellCurrentCheckBox.AutoSize = true;
            this.ozoneCellCurrentCheckBox.Location = new System.Drawing.Point(315, 126);
            this.ozoneCellCurrentCheckBox.Name = "ozoneCellCurrentCheckBox";
            this.ozoneCellCurrentCheckBox.Size = new System.Drawing.Size(15, 14);
            this.ozoneCellCurrentCheckBox.TabIndex = 55;
            this.ozoneCellCurrentCheckBox.UseVisualStyleBackColor = true;
            this.ozoneCellCurrentCheckBox.CheckedChanged += new System.EventHandler(this.ozoneCellCurrentCheckBox_CheckedChanged);
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(8, 148);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(150, 13);
            this.label47.TabIndex = 56;
            this.label47.Text = "Pump Temperature [deg C]";
            // 
            // ozonePumpTemperatureLabel
            // 
            this.ozonePumpTemperatureLabel.Location = new System.Drawing.Point(235, 148);
            this.ozonePumpTemperatureLabel.Name = "ozonePumpTemperatureLabel";
            this.ozonePumpTemperatureLabel.Size = new System.Drawing.Size(70, 13);
            this.ozonePumpTemperatureLabel.TabIndex = 57;
            this.ozonePumpTemperatureLabel.Text = "---";
            this.ozonePumpTemperatureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ozonePumpTemperatureCheckBox
            // 
            this.ozonePumpTemperatureCheckBox.AutoSize = true;
            this.ozonePumpTemperatureCheckBox.Location = new System.Drawing.Point(315, 148);
            this.ozonePumpTemperatureCheckBox.Name = "ozonePumpTemperatureCheckBox";
            this.ozonePumpTemperatureCheckBox.Size = new System.Drawing.Size(15, 14);
            this.ozonePumpTemperatureCheckBox.TabIndex = 58;
            this.ozonePumpTemperatureCheckBox.UseVisualStyleBackColor = true;
            this.ozonePumpTemperatureCheckBox.CheckedChanged += new System.EventHandler(this.ozonePumpTemperatureCheckBox_CheckedChanged);
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(8, 170);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(107, 13);
            this.label46.TabIndex = 59;
            this.label46.Text = "Pump Current [mA]";
            // 
            // ozonePumpCurrentLabel
            // 
            this.ozonePumpCurrentLabel.Location = new System.Drawing.Point(235, 170);
            this.ozonePumpCurrentLabel.Name = "ozonePumpCurrentLabel";
            this.ozonePumpCurrentLabel.Size = new System.Drawing.Size(70, 13);
            this.ozonePumpCurrentLabel.TabIndex = 60;
            this.ozonePumpCurrentLabel.Text = "---";
            this.ozonePumpCurrentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ozonePumpCurrentCheckBox
            // 
            this.ozonePumpCurrentCheckBox.AutoSize = true;
            this.ozonePumpCurrentCheckBox.Location = new System.Drawing.Point(315, 170);
            this.ozonePumpCurrentCheckBox.Name = "ozonePumpCurrentCheckBox";
            this.ozonePumpCurrentCheckBox.Size = new System.Drawing.Size(15, 14);
            this.ozonePumpCurrentCheckBox.TabIndex = 61;
            this.ozonePumpCurrentCheckBox.UseVisualStyleBackColor = true;
            this.ozonePumpCurrentCheckBox.CheckedChanged += new System.EventHandler(this.ozonePumpCurrentCheckBox_CheckedChanged);
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(8, 192);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(119, 13);
            this.label45.TabIndex = 62;
            this.label45.Text = "Battery Voltage [V]";
            // 
            // ozoneBatteryVoltageLabel
            // 
            this.ozoneBatteryVoltageLabel.Location = new System.Drawing.Point(235, 192);
            this.ozoneBatteryVoltageLabel.Name = "ozoneBatteryVoltageLabel";
            this.ozoneBatteryVoltageLabel.Size = new System.Drawing.Size(70, 13);
            this.ozoneBatteryVoltageLabel.TabIndex = 63;
            this.ozoneBatteryVoltageLabel.Text = "---";
            this.ozoneBatteryVoltageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ozoneBatteryVoltageCheckBox
            // 
            this.ozoneBatteryVoltageCheckBox.AutoSize = true;
            this.ozoneBatteryVoltageCheckBox.Location = new System.Drawing.Point(315, 192);
            this.ozoneBatteryVoltageCheckBox.Name = "ozoneBatteryVoltageCheckBox";
            this.ozoneBatteryVoltageCheckBox.Size = new System.Drawing.Size(15, 14);
            this.ozoneBatteryVoltageCheckBox.TabIndex = 64;
            this.ozoneBatteryVoltageCheckBox.UseVisualStyleBackColor = true;
            this.ozoneBatteryVoltageCheckBox.CheckedChanged += new System.EventHandler(this.ozoneBatteryVoltageCheckBox_CheckedChanged);
            // 
            // hygroGroupBox
            // 
            this.hygroGroupBox.Controls.Add(this.label17);
            this.hygroGroupBox.Controls.Add(this.label68);
            this.hygroGroupBox.Controls.Add(this.label29);
            this.hygroGroupBox.Controls.Add(this.hygroFrostCoverageLabel);
            this.hygroGroupBox.Controls.Add(this.hygroFrostCoverageCheckBox);
            this.hygroGroupBox.Controls.Add(this.label30);
            this.hygroGroupBox.Controls.Add(this.hygroFilteredFrostCoverageLabel);
            this.hygroGroupBox.Controls.Add(this.hygroFilteredFrostCoverageCheckBox);
            this.hygroGroupBox.Controls.Add(this.label28);
            this.hygroGroupBox.Controls.Add(this.hygroSunlightLabel);
            this.hygroGroupBox.Controls.Add(this.hygroSunlightCheckBox);
            this.hygroGroupBox.Controls.Add(this.label27);
            this.hygroGroupBox.Controls.Add(this.hygroMirrorHeatLabel);
            this.hygroGroupBox.Controls.Add(this.hygroMirrorHeatCheckBox);
            this.hygroGroupBox.Controls.Add(this.label59);
            this.hygroGroupBox.Controls.Add(this.hygroHumidityLabel);
            this.hygroGroupBox.Controls.Add(this.hygroHumidityCheckBox);
            this.hygroGroupBox.Controls.Add(this.label22);
            this.hygroGroupBox.Controls.Add(this.hygroFrostpointTemperatureLabel);
            this.hygroGroupBox.Controls.Add(this.hygroFrostpointTemperatureCheckBox);
            this.hygroGroupBox.Controls.Add(this.label21);
            this.hygroGroupBox.Controls.Add(this.hygroWaterVaporMixingRatioLabel);
            this.hygroGroupBox.Controls.Add(this.hygroWaterVaporMixingRatioCheckBox);
            this.hygroGroupBox.Controls.Add(this.label54);
            this.hygroGroupBox.Controls.Add(this.hygroTotalColumnWaterLabel);
            this.hygroGroupBox.Controls.Add(this.hygroTotalColumnWaterCheckBox);
            this.hygroGroupBox.Controls.Add(this.label23);
            this.hygroGroupBox.Controls.Add(this.hygroOpticsBlockTemperatureLabel);
            this.hygroGroupBox.Controls.Add(this.hygroOpticsBlockTemperatureCheckBox);
            this.hygroGroupBox.Controls.Add(this.label55);
            this.hygroGroupBox.Controls.Add(this.hygroAltitudeLabel);
            this.hygroGroupBox.Controls.Add(this.hygroAltitudeCheckBox);
            this.hygroGroupBox.Controls.Add(this.label24);
            this.hygroGroupBox.Controls.Add(this.hygroPressureLabel);
            this.hygroGroupBox.Controls.Add(this.hygroPressureCheckBox);
            this.hygroGroupBox.Controls.Add(this.label25);
            this.hygroGroupBox.Controls.Add(this.hygroPressureSensorTemperatureLabel);
            this.hygroGroupBox.Controls.Add(this.hygroPressureSensorTemperatureCheckBox);
            this.hygroGroupBox.Controls.Add(this.label26);
            this.hygroGroupBox.Controls.Add(this.hygroBatteryVoltageLabel);
            this.hygroGroupBox.Controls.Add(this.hygroBatteryVoltageCheckBox);
            this.hygroGroupBox.Location = new System.Drawing.Point(358, 32);
            this.hygroGroupBox.Name = "hygroGroupBox";
            this.hygroGroupBox.Size = new System.Drawing.Size(340, 328);
            this.hygroGroupBox.TabIndex = 107;
            this.hygroGroupBox.TabStop = false;
            this.hygroGroupBox.Text = "Hygrometer Plots";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(269, 18);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(33, 13);
            this.label17.TabIndex = 66;
            this.label17.Text = "Value";
            // 
            // label68
            // 
            this.label68.AutoSize = true;
            this.label68.Location = new System.Drawing.Point(307, 18);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(26, 13);
            this.label68.TabIndex = 67;
            this.label68.Text = "Plot";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(8, 38);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(126, 13);
            this.label29.TabIndex = 68;
            this.label29.Text = "Frost Coverage [ADC]";
            // 
            // hygroFrostCoverageLabel
            // 
            this.hygroFrostCoverageLabel.Location = new System.Drawing.Point(235, 38);
            this.hygroFrostCoverageLabel.Name = "hygroFrostCoverageLabel";
            this.hygroFrostCoverageLabel.Size = new System.Drawing.Size(70, 13);
            this.hygroFrostCoverageLabel.TabIndex = 69;
            this.hygroFrostCoverageLabel.Text = "---";
            this.hygroFrostCoverageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // hygroFrostCoverageCheckBox
            // 
            this.hygroFrostCoverageCheckBox.AutoSize = true;
            this.hygroFrostCoverageCheckBox.Location = new System.Drawing.Point(315, 38);
            this.hygroFrostCoverageCheckBox.Name = "hygroFrostCoverageCheckBox";
            this.hygroFrostCoverageCheckBox.Size = new System.Drawing.Size(15, 14);
            this.hygroFrostCoverageCheckBox.TabIndex = 70;
            this.hygroFrostCoverageCheckBox.UseVisualStyleBackColor = true;
            this.hygroFrostCoverageCheckBox.CheckedChanged += new System.EventHandler(this.hygroFrostCoverageCheckBox_CheckedChanged);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(8, 60);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(181, 13);
            this.label30.TabIndex = 71;
            this.label30.Text = "Filtered Frost Coverage [ADC]";
            // 
            // hygroFilteredFrostCoverageLabel
            // 
            this.hygroFilteredFrostCoverageLabel.Location = new System.Drawing.Point(235, 60);
            this.hygroFilteredFrostCoverageLabel.Name = "hygroFilteredFrostCoverageLabel";
            this.hygroFilteredFrostCoverageLabel.Size = new System.Drawing.Size(70, 13);
            this.hygroFilteredFrostCoverageLabel.TabIndex = 72;
            this.hygroFilteredFrostCoverageLabel.Text = "---";
            this.hygroFilteredFrostCoverageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // hygroFilteredFrostCoverageCheckBox
            // 
            this.hygroFilteredFrostCoverageCheckBox.AutoSize = true;
            this.hygroFilteredFrostCoverageCheckBox.Location = new System.Drawing.Point(315, 60);
            this.hygroFilteredFrostCoverageCheckBox.Name = "hygroFilteredFrostCoverageCheckBox";
            this.hygroFilteredFrostCoverageCheckBox.Size = new System.Drawing.Size(15, 14);
            this.hygroFilteredFrostCoverageCheckBox.TabIndex = 73;
            this.hygroFilteredFrostCoverageCheckBox.UseVisualStyleBackColor = true;
            this.hygroFilteredFrostCoverageCheckBox.CheckedChanged += new System.EventHandler(this.hygroFilteredFrostCoverageCheckBox_CheckedChanged);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(8, 82);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(138, 13);
            this.label28.TabIndex = 74;
            this.label28.Text = "Ambient Sunlight [ADC]";
            // 
            // hygroSunlightLabel
            // 
            this.hygroSunlightLabel.Location = new System.Drawing.Point(235, 82);
            this.hygroSunlightLabel.Name = "hygroSunlightLabel";
            this.hygroSunlightLabel.Size = new System.Drawing.Size(70, 13);
            this.hygroSunlightLabel.TabIndex = 75;
            this.hygroSunlightLabel.Text = "---";
            this.hygroSunlightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // hygroSunlightCheckBox
            // 
            this.hygroSunlightCheckBox.AutoSize = true;
            this.hygroSunlightCheckBox.Location = new System.Drawing.Point(315, 82);
            this.hygroSunlightCheckBox.Name = "hygroSunlightCheckBox";
            this.hygroSunlightCheckBox.Size = new System.Drawing.Size(15, 14);
            this.hygroSunlightCheckBox.TabIndex = 76;
            this.hygroSunlightCheckBox.UseVisualStyleBackColor = true;
            this.hygroSunlightCheckBox.CheckedChanged += new System.EventHandler(this.hygroSunlightCheckBox_CheckedChanged);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(8, 104);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(107, 13);
            this.label27.TabIndex = 77;
            this.label27.Text = "Mirror Heat [ADC]";
            // 
            // hygroMirrorHeatLabel
            // 
            this.hygroMirrorHeatLabel.Location = new System.Drawing.Point(235, 104);
            this.hygroMirrorHeatLabel.Name = "hygroMirrorHeatLabel";
            this.hygroMirrorHeatLabel.Size = new System.Drawing.Size(70, 13);
            this.hygroMirrorHeatLabel.TabIndex = 78;
            this.hygroMirrorHeatLabel.Text = "---";
            this.hygroMirrorHeatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // hygroMirrorHeatCheckBox
            // 
            this.hygroMirrorHeatCheckBox.AutoSize = true;
            this.hygroMirrorHeatCheckBox.Location = new System.Drawing.Point(315, 104);
            this.hygroMirrorHeatCheckBox.Name = "hygroMirrorHeatCheckBox";
            this.hygroMirrorHeatCheckBox.Size = new System.Drawing.Size(15, 14);
            this.hygroMirrorHeatCheckBox.TabIndex = 79;
            this.hygroMirrorHeatCheckBox.UseVisualStyleBackColor = true;
            this.hygroMirrorHeatCheckBox.CheckedChanged += new System.EventHandler(this.hygroMirrorHeatCheckBox_CheckedChanged);
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(8, 126);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(132, 13);
            this.label59.TabIndex = 80;
            this.label59.Text = "Relative Humidity [%]";
            // 
            // hygroHumidityLabel
            // 
            this.hygroHumidityLabel.Location = new System.Drawing.Point(235, 126);
            this.hygroHumidityLabel.Name = "hygroHumidityLabel";
            this.hygroHumidityLabel.Size = new System.Drawing.Size(70, 13);
            this.hygroHumidityLabel.TabIndex = 81;
            this.hygroHumidityLabel.Text = "---";
            this.hygroHumidityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // hygroHumidityCheckBox
            // 
            this.hygroHumidityCheckBox.AutoSize = true;
            this.hygroHumidityCheckBox.Location = new System.Drawing.Point(315, 126);
            this.hygroHumidityCheckBox.Name = "hygroHumidityCheckBox";
            this.hygroHumidityCheckBox.Size = new System.Drawing.Size(15, 14);
            this.hygroHumidityCheckBox.TabIndex = 82;
            this.hygroHumidityCheckBox.UseVisualStyleBackColor = true;
            this.hygroHumidityCheckBox.CheckedChanged += new System.EventHandler(this.hygroHumidityCheckBox_CheckedChanged);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(8, 148);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(119, 13);
            this.label22.TabIndex = 83;
            this.label22.Text = "Frost Point [deg C]";
            // 
            // hygroFrostpointTemperatureLabel
            // 
            this.hygroFrostpointTemperatureLabel.Location = new System.Drawing.Point(235, 148);
            this.hygroFrostpointTemperatureLabel.Name = "hygroFrostpointTemperatureLabel";
            this.hygroFrostpointTemperatureLabel.Size = new System.Drawing.Size(70, 13);
            this.hygroFrostpointTemperatureLabel.TabIndex = 84;
            this.hygroFrostpointTemperatureLabel.Text = "---";
            this.hygroFrostpointTemperatureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // hygroFrostpointTemperatureCheckBox
            // 
            this.hygroFrostpointTemperatureCheckBox.AutoSize = true;
            this.hygroFrostpointTemperatureCheckBox.Location = new System.Drawing.Point(315, 148);
            this.hygroFrostpointTemperatureCheckBox.Name = "hygroFrostpointTemperatureCheckBox";
            this.hygroFrostpointTemperatureCheckBox.Size = new System.Drawing.Size(15, 14);
            this.hygroFrostpointTemperatureCheckBox.TabIndex = 85;
            this.hygroFrostpointTemperatureCheckBox.UseVisualStyleBackColor = true;
            this.hygroFrostpointTemperatureCheckBox.CheckedChanged += new System.EventHandler(this.hygroFrostpointTemperatureCheckBox_CheckedChanged);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(8, 170);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(194, 13);
            this.label21.TabIndex = 86;
            this.label21.Text = "Water Vapor Mixing Ratio [ppmv]";
            // 
            // hygroWaterVaporMixingRatioLabel
            // 
            this.hygroWaterVaporMixingRatioLabel.Location = new System.Drawing.Point(235, 170);
            this.hygroWaterVaporMixingRatioLabel.Name = "hygroWaterVaporMixingRatioLabel";
            this.hygroWaterVaporMixingRatioLabel.Size = new System.Drawing.Size(70, 13);
            this.hygroWaterVaporMixingRatioLabel.TabIndex = 87;
            this.hygroWaterVaporMixingRatioLabel.Text = "---";
            this.hygroWaterVaporMixingRatioLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // hygroWaterVaporMixingRatioCheckBox
            // 
            this.hygroWaterVaporMixingRatioCheckBox.AutoSize = true;
            this.hygroWaterVaporMixingRatioCheckBox.Location = new System.Drawing.Point(315, 170);
            this.hygroWaterVaporMixingRatioCheckBox.Name = "hygroWaterVaporMixingRatioCheckBox";
            this.hygroWaterVaporMixingRatioCheckBox.Size = new System.Drawing.Size(15, 14);
            this.hygroWaterVaporMixingRatioCheckBox.TabIndex = 88;
            this.hygroWaterVaporMixingRatioCheckBox.UseVisualStyleBackColor = true;
            this.hygroWaterVaporMixingRatioCheckBox.CheckedChanged += new System.EventHandler(this.hygroWaterVaporMixingRatioCheckBox_CheckedChanged);
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(8, 192);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(144, 13);
            this.label54.TabIndex = 89;
            this.label54.Text = "Total Column Water [mm]";
            // 
            // hygroTotalColumnWaterLabel
            // 
            this.hygroTotalColumnWaterLabel.Location = new System.Drawing.Point(235, 192);
            this.hygroTotalColumnWaterLabel.Name = "hygroTotalColumnWaterLabel";
            this.hygroTotalColumnWaterLabel.Size = new System.Drawing.Size(70, 13);
            this.hygroTotalColumnWaterLabel.TabIndex = 90;
            this.hygroTotalColumnWaterLabel.Text = "---";
            this.hygroTotalColumnWaterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // hygroTotalColumnWaterCheckBox
            // 
            this.hygroTotalColumnWaterCheckBox.AutoSize = true;
            this.hygroTotalColumnWaterCheckBox.Location = new System.Drawing.Point(315, 192);
            this.hygroTotalColumnWaterCheckBox.Name = "hygroTotalColumnWaterCheckBox";
            this.hygroTotalColumnWaterCheckBox.Size = new System.Drawing.Size(15, 14);
            this.hygroTotalColumnWaterCheckBox.TabIndex = 91;
            this.hygroTotalColumnWaterCheckBox.UseVisualStyleBackColor = true;
            this.hygroTotalColumnWaterCheckBox.CheckedChanged += new System.EventHandler(this.hygroTotalColumnWaterCheckBox_CheckedChanged);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(8, 214);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(200, 13);
            this.label23.TabIndex = 92;
            this.label23.Text = "Optics Block Temperature [deg C]";
            // 
            // hygroOpticsBlockTemperatureLabel
            // 
            this.hygroOpticsBlockTemperatureLabel.Location = new System.Drawing.Point(235, 214);
            this.hygroOpticsBlockTemperatureLabel.Name = "hygroOpticsBlockTemperatureLabel";
            this.hygroOpticsBlockTemperatureLabel.Size = new System.Drawing.Size(70, 13);
            this.hygroOpticsBlockTemperatureLabel.TabIndex = 93;
            this.hygroOpticsBlockTemperatureLabel.Text = "---";
            this.hygroOpticsBlockTemperatureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // hygroOpticsBlockTemperatureCheckBox
            // 
            this.hygroOpticsBlockTemperatureCheckBox.AutoSize = true;
            this.hygroOpticsBlockTemperatureCheckBox.Location = new System.Drawing.Point(315, 214);
            this.hygroOpticsBlockTemperatureCheckBox.Name = "hygroOpticsBlockTemperatureCheckBox";
            this.hygroOpticsBlockTemperatureCheckBox.Size = new System.Drawing.Size(15, 14);
            this.hygroOpticsBlockTemperatureCheckBox.TabIndex = 94;
            this.hygroOpticsBlockTemperatureCheckBox.UseVisualStyleBackColor = true;
            this.hygroOpticsBlockTemperatureCheckBox.CheckedChanged += new System.EventHandler(this.hygroOpticsBlockTemperatureCheckBox_CheckedChanged);
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(8, 236);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(76, 13);
            this.label55.TabIndex = 95;
            this.label55.Text = "Altitude [m]";
            // 
            // hygroAltitudeLabel
            // 
            this.hygroAltitudeLabel.Location = new System.Drawing.Point(235, 236);
            this.hygroAltitudeLabel.Name = "hygroAltitudeLabel";
            this.hygroAltitudeLabel.Size = new System.Drawing.Size(70, 13);
            this.hygroAltitudeLabel.TabIndex = 96;
            this.hygroAltitudeLabel.Text = "---";
            this.hygroAltitudeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // hygroAltitudeCheckBox
            // 
            this.hygroAltitudeCheckBox.AutoSize = true;
            this.hygroAltitudeCheckBox.Location = new System.Drawing.Point(315, 236);
            this.hygroAltitudeCheckBox.Name = "hygroAltitudeCheckBox";
            this.hygroAltitudeCheckBox.Size = new System.Drawing.Size(15, 14);
            this.hygroAltitudeCheckBox.TabIndex = 97;
            this.hygroAltitudeCheckBox.UseVisualStyleBackColor = true;
            this.hygroAltitudeCheckBox.CheckedChanged += new System.EventHandler(this.hygroAltitudeCheckBox_CheckedChanged);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(8, 258);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(88, 13);
            this.label24.TabIndex = 98;
            this.label24.Text = "Pressure [hPa]";
            // 
            // hygroPressureLabel
            // 
            this.hygroPressureLabel.Location = new System.Drawing.Point(235, 258);
            this.hygroPressureLabel.Name = "hygroPressureLabel";
            this.hygroPressureLabel.Size = new System.Drawing.Size(70, 13);
            this.hygroPressureLabel.TabIndex = 99;
            this.hygroPressureLabel.Text = "---";
            this.hygroPressureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // hygroPressureCheckBox
            // 
            this.hygroPressureCheckBox.AutoSize = true;
            this.hygroPressureCheckBox.Location = new System.Drawing.Point(315, 258);
            this.hygroPressureCheckBox.Name = "hygroPressureCheckBox";
            this.hygroPressureCheckBox.Size = new System.Drawing.Size(15, 14);
            this.hygroPressureCheckBox.TabIndex = 100;
            this.hygroPressureCheckBox.UseVisualStyleBackColor = true;
            this.hygroPressureCheckBox.CheckedChanged += new System.EventHandler(this.hygroPressureCheckBox_CheckedChanged);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(8, 280);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(219, 13);
            this.label25.TabIndex = 101;
            this.label25.Text = "Pressure Sensor Temperature [deg C]";
            // 
            // hygroPressureSensorTemperatureLabel
            // 
            this.hygroPressureSensorTemperatureLabel.Location = new System.Drawing.Point(235, 280);
            this.hygroPressureSensorTemperatureLabel.Name = "hygroPressureSensorTemperatureLabel";
            this.hygroPressureSensorTemperatureLabel.Size = new System.Drawing.Size(70, 13);
            this.hygroPressureSensorTemperatureLabel.TabIndex = 102;
            this.hygroPressureSensorTemperatureLabel.Text = "---";
            this.hygroPressureSensorTemperatureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // hygroPressureSensorTemperatureCheckBox
            // 
            this.hygroPressureSensorTemperatureCheckBox.AutoSize = true;
            this.hygroPressureSensorTemperatureCheckBox.Location = new System.Drawing.Point(315, 280);
            this.hygroPressureSensorTemperatureCheckBox.Name = "hygroPressureSensorTemperatureCheckBox";
            this.hygroPressureSensorTemperatureCheckBox.Size = new System.Drawing.Size(15, 14);
            this.hygroPressureSensorTemperatureCheckBox.TabIndex = 103;
            this.hygroPressureSensorTemperatureCheckBox.UseVisualStyleBackColor = true;
            this.hygroPressureSensorTemperatureCheckBox.CheckedChanged += new System.EventHandler(this.hygroPressureSensorTemperatureCheckBox_CheckedChanged);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(8, 302);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(119, 13);
            this.label26.TabIndex = 104;
            this.label26.Text = "Battery Voltage [V]";
            // 
            // hygroBatteryVoltageLabel
            // 
            this.hygroBatteryVoltageLabel.Location = new System.Drawing.Point(235, 302);
            this.hygroBatteryVoltageLabel.Name = "hygroBatteryVoltageLabel";
            this.hygroBatteryVoltageLabel.Size = new System.Drawing.Size(70, 13);
            this.hygroBatteryVoltageLabel.TabIndex = 105;
            this.hygroBatteryVoltageLabel.Text = "---";
            this.hygroBatteryVoltageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // hygroBatteryVoltageCheckBox
            // 
            this.hygroBatteryVoltageCheckBox.AutoSize = true;
            this.hygroBatteryVoltageCheckBox.Location = new System.Drawing.Point(315, 302);
            this.hygroBatteryVoltageCheckBox.Name = "hygroBatteryVoltageCheckBox";
            this.hygroBatteryVoltageCheckBox.Size = new System.Drawing.Size(15, 14);
            this.hygroBatteryVoltageCheckBox.TabIndex = 106;
            this.hygroBatteryVoltageCheckBox.UseVisualStyleBackColor = true;
            this.hygroBatteryVoltageCheckBox.CheckedChanged += new System.EventHandler(this.hygroBatteryVoltageCheckBox_CheckedChanged);
            // 
            // timeGroupBox
            // 
            this.timeGroupBox.Controls.Add(this.label6);
            this.timeGroupBox.Controls.Add(this.systemTimeLabel);
            this.timeGroupBox.Controls.Add(this.label5);
            this.timeGroupBox.Controls.Add(this.systemElapsedTimeLabel);
            this.timeGroupBox.Location = new System.Drawing.Point(358, 366);
            this.timeGroupBox.Name = "timeGroupBox";
            this.timeGroupBox.Size = new System.Drawing.Size(340, 68);
            this.timeGroupBox.TabIndex = 112;
            this.timeGroupBox.TabStop = false;
            this.timeGroupBox.Text = "Time";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 20);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 13);
            this.label6.TabIndex = 108;
            this.label6.Text = "Time (UTC)";
            // 
            // systemTimeLabel
            // 
            this.systemTimeLabel.Location = new System.Drawing.Point(215, 20);
            this.systemTimeLabel.Name = "systemTimeLabel";
            this.systemTimeLabel.Size = new System.Drawing.Size(90, 13);
            this.systemTimeLabel.TabIndex = 109;
            this.systemTimeLabel.Text = "---";
            this.systemTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 42);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(126, 13);
            this.label5.TabIndex = 110;
            this.label5.Text = "Elapsed Time [h:m:s]";
            // 
            // systemElapsedTimeLabel
            // 
            this.systemElapsedTimeLabel.Location = new System.Drawing.Point(215, 42);
            this.systemElapsedTimeLabel.Name = "systemElapsedTimeLabel";
            this.systemElapsedTimeLabel.Size = new System.Drawing.Size(90, 13);
            this.systemElapsedTimeLabel.TabIndex = 111;
            this.systemElapsedTimeLabel.Text = "---";
            this.systemElapsedTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // enableDataDisplayCheckBox
            // 
            this.enableDataDisplayCheckBox.AutoSize = true;
            this.enableDataDisplayCheckBox.Checked = true;
            this.enableDataDisplayCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.enableDataDisplayCheckBox.Location = new System.Drawing.Point(366, 442);
            this.enableDataDisplayCheckBox.Name = "enableDataDisplayCheckBox";
            this.enableDataDisplayCheckBox.Size = new System.Drawing.Size(139, 17);
            this.enableDataDisplayCheckBox.TabIndex = 113;
            this.enableDataDisplayCheckBox.Text = "Enable Data Display";
            this.enableDataDisplayCheckBox.UseVisualStyleBackColor = true;
            this.enableDataDisplayCheckBox.CheckedChanged += new System.EventHandler(this.enableDataDisplayCheckBox_CheckedChanged);
            // 
            // enableDataPlottingCheckBox
            // 
            this.enableDataPlottingCheckBox.AutoSize = true;
            this.enableDataPlottingCheckBox.Checked = true;
            this.enableDataPlottingCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.enableDataPlottingCheckBox.Location = new System.Drawing.Point(366, 466);
            this.enableDataPlottingCheckBox.Name = "enableDataPlottingCheckBox";
            this.enableDataPlottingCheckBox.Size = new System.Drawing.Size(146, 17);
            this.enableDataPlottingCheckBox.TabIndex = 114;
            this.enableDataPlottingCheckBox.Text = "Enable Data Plotting";
            this.enableDataPlottingCheckBox.UseVisualStyleBackColor = true;
            this.enableDataPlottingCheckBox.CheckedChanged += new System.EventHandler(this.enableDataPlottingCheckBox_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(366, 495);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 13);
            this.label7.TabIndex = 115;
            this.label7.Text = "Window Opacity";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDown1.Location = new System.Drawing.Point(478, 492);
            this.numericUpDown1.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(50, 20);
            this.numericUpDown1.TabIndex = 116;
            this.numericUpDown1.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(532, 495);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(10, 13);
            this.label8.TabIndex = 117;
            this.label8.Text = "%";
            // 
            // gpsGroupBox
            // 
            this.gpsGroupBox.Controls.Add(this.label19);
            this.gpsGroupBox.Controls.Add(this.label1);
            this.gpsGroupBox.Controls.Add(this.gpsLatitudeLabel);
            this.gpsGroupBox.Controls.Add(this.label2);
            this.gpsGroupBox.Controls.Add(this.gpsLongitudeLabel);
            this.gpsGroupBox.Controls.Add(this.label3);
            this.gpsGroupBox.Controls.Add(this.gpsAltitudeLabel);
            this.gpsGroupBox.Controls.Add(this.label18);
            this.gpsGroupBox.Controls.Add(this.gpsPressureLabel);
            this.gpsGroupBox.Controls.Add(this.label10);
            this.gpsGroupBox.Controls.Add(this.gpsNumSatsLabel);
            this.gpsGroupBox.Controls.Add(this.label4);
            this.gpsGroupBox.Controls.Add(this.gpsTimeLabel);
            this.gpsGroupBox.Controls.Add(this.label20);
            this.gpsGroupBox.Controls.Add(this.label12);
            this.gpsGroupBox.Controls.Add(this.gpsAscentRateLabel);
            this.gpsGroupBox.Controls.Add(this.label11);
            this.gpsGroupBox.Controls.Add(this.gpsWindSpeedLabel);
            this.gpsGroupBox.Controls.Add(this.label9);
            this.gpsGroupBox.Controls.Add(this.gpsWindDirectionLabel);
            this.gpsGroupBox.Controls.Add(this.label58);
            this.gpsGroupBox.Controls.Add(this.label57);
            this.gpsGroupBox.Controls.Add(this.gpsHeadingLabel);
            this.gpsGroupBox.Controls.Add(this.label31);
            this.gpsGroupBox.Controls.Add(this.gpsElevAngleLabel);
            this.gpsGroupBox.Controls.Add(this.label56);
            this.gpsGroupBox.Controls.Add(this.gpsDistanceLabel);
            this.gpsGroupBox.Controls.Add(this.label63);
            this.gpsGroupBox.Controls.Add(this.label60);
            this.gpsGroupBox.Controls.Add(this.gpsLandingLatitudeLabel);
            this.gpsGroupBox.Controls.Add(this.label62);
            this.gpsGroupBox.Controls.Add(this.gpsLandingLongitudeLabel);
            this.gpsGroupBox.Controls.Add(this.label64);
            this.gpsGroupBox.Controls.Add(this.gpsTimeToLandingLabel);
            this.gpsGroupBox.Location = new System.Drawing.Point(704, 32);
            this.gpsGroupBox.Name = "gpsGroupBox";
            this.gpsGroupBox.Size = new System.Drawing.Size(300, 442);
            this.gpsGroupBox.TabIndex = 152;
            this.gpsGroupBox.TabStop = false;
            this.gpsGroupBox.Text = "GPS";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.label19.Location = new System.Drawing.Point(8, 20);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(51, 13);
            this.label19.TabIndex = 118;
            this.label19.Text = "Position";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 13);
            this.label1.TabIndex = 119;
            this.label1.Text = "Latitude [deg]";
            // 
            // gpsLatitudeLabel
            // 
            this.gpsLatitudeLabel.Location = new System.Drawing.Point(180, 42);
            this.gpsLatitudeLabel.Name = "gpsLatitudeLabel";
            this.gpsLatitudeLabel.Size = new System.Drawing.Size(110, 13);
            this.gpsLatitudeLabel.TabIndex = 120;
            this.gpsLatitudeLabel.Text = "---";
            this.gpsLatitudeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(95, 13);
            this.label2.TabIndex = 121;
            this.label2.Text = "Longitude [deg]";
            // 
            // gpsLongitudeLabel
            // 
            this.gpsLongitudeLabel.Location = new System.Drawing.Point(180, 64);
            this.gpsLongitudeLabel.Name = "gpsLongitudeLabel";
            this.gpsLongitudeLabel.Size = new System.Drawing.Size(110, 13);
            this.gpsLongitudeLabel.TabIndex = 122;
            this.gpsLongitudeLabel.Text = "---";
            this.gpsLongitudeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 86);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(76, 13);
            this.label3.TabIndex = 123;
            this.label3.Text = "Altitude [m]";
            // 
            // gpsAltitudeLabel
            // 
            this.gpsAltitudeLabel.Location = new System.Drawing.Point(180, 86);
            this.gpsAltitudeLabel.Name = "gpsAltitudeLabel";
            this.gpsAltitudeLabel.Size = new System.Drawing.Size(110, 13);
            this.gpsAltitudeLabel.TabIndex = 124;
            this.gpsAltitudeLabel.Text = "---";
            this.gpsAltitudeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(16, 108);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(88, 13);
            this.label18.TabIndex = 125;
            this.label18.Text = "Pressure [hPa]";
            // 
            // gpsPressureLabel
            // 
            this.gpsPressureLabel.Location = new System.Drawing.Point(180, 108);
            this.gpsPressureLabel.Name = "gpsPressureLabel";
            this.gpsPressureLabel.Size = new System.Drawing.Size(110, 13);
            this.gpsPressureLabel.TabIndex = 126;
            this.gpsPressureLabel.Text = "---";
            this.gpsPressureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(16, 130);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(64, 13);
            this.label10.TabIndex = 127;
            this.label10.Text = "Satellites";
            // 
            // gpsNumSatsLabel
            // 
            this.gpsNumSatsLabel.Location = new System.Drawing.Point(180, 130);
            this.gpsNumSatsLabel.Name = "gpsNumSatsLabel";
            this.gpsNumSatsLabel.Size = new System.Drawing.Size(110, 13);
            this.gpsNumSatsLabel.TabIndex = 128;
            this.gpsNumSatsLabel.Text = "---";
            this.gpsNumSatsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 152);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(51, 13);
            this.label4.TabIndex = 129;
            this.label4.Text = "GPS Time";
            // 
            // gpsTimeLabel
            // 
            this.gpsTimeLabel.Location = new System.Drawing.Point(180, 152);
            this.gpsTimeLabel.Name = "gpsTimeLabel";
            this.gpsTimeLabel.Size = new System.Drawing.Size(110, 13);
            this.gpsTimeLabel.TabIndex = 130;
            this.gpsTimeLabel.Text = "---";
            this.gpsTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.label20.Location = new System.Drawing.Point(8, 174);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(39, 13);
            this.label20.TabIndex = 131;
            this.label20.Text = "Motion";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(16, 196);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(107, 13);
            this.label12.TabIndex = 132;
            this.label12.Text = "Ascent Rate [m/s]";
            // 
            // gpsAscentRateLabel
            // 
            this.gpsAscentRateLabel.Location = new System.Drawing.Point(180, 196);
            this.gpsAscentRateLabel.Name = "gpsAscentRateLabel";
            this.gpsAscentRateLabel.Size = new System.Drawing.Size(110, 13);
            this.gpsAscentRateLabel.TabIndex = 133;
            this.gpsAscentRateLabel.Text = "---";
            this.gpsAscentRateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(16, 218);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(101, 13);
            this.label11.TabIndex = 134;
            this.label11.Text = "Wind Speed [m/s]";
            // 
            // gpsWindSpeedLabel
            // 
            this.gpsWindSpeedLabel.Location = new System.Drawing.Point(180, 218);
            this.gpsWindSpeedLabel.Name = "gpsWindSpeedLabel";
            this.gpsWindSpeedLabel.Size = new System.Drawing.Size(110, 13);
            this.gpsWindSpeedLabel.TabIndex = 135;
            this.gpsWindSpeedLabel.Text = "---";
            this.gpsWindSpeedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(16, 240);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(126, 13);
            this.label9.TabIndex = 136;
            this.label9.Text = "Wind Direction [deg]";
            // 
            // gpsWindDirectionLabel
            // 
            this.gpsWindDirectionLabel.Location = new System.Drawing.Point(180, 240);
            this.gpsWindDirectionLabel.Name = "gpsWindDirectionLabel";
            this.gpsWindDirectionLabel.Size = new System.Drawing.Size(110, 13);
            this.gpsWindDirectionLabel.TabIndex = 137;
            this.gpsWindDirectionLabel.Text = "---";
            this.gpsWindDirectionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.label58.Location = new System.Drawing.Point(8, 262);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(101, 13);
            this.label58.TabIndex = 138;
            this.label58.Text = "From Launch Site";
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(16, 284);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(82, 13);
            this.label57.TabIndex = 139;
            this.label57.Text = "Heading [deg]";
            // 
            // gpsHeadingLabel
            // 
            this.gpsHeadingLabel.Location = new System.Drawing.Point(180, 284);
            this.gpsHeadingLabel.Name = "gpsHeadingLabel";
            this.gpsHeadingLabel.Size = new System.Drawing.Size(110, 13);
            this.gpsHeadingLabel.TabIndex = 140;
            this.gpsHeadingLabel.Text = "---";
            this.gpsHeadingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(16, 306);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(132, 13);
            this.label31.TabIndex = 141;
            this.label31.Text = "Elevation Angle [deg]";
            // 
            // gpsElevAngleLabel
            // 
            this.gpsElevAngleLabel.Location = new System.Drawing.Point(180, 306);
            this.gpsElevAngleLabel.Name = "gpsElevAngleLabel";
            this.gpsElevAngleLabel.Size = new System.Drawing.Size(110, 13);
            this.gpsElevAngleLabel.TabIndex = 142;
            this.gpsElevAngleLabel.Text = "---";
            this.gpsElevAngleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(16, 328);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(82, 13);
            this.label56.TabIndex = 143;
            this.label56.Text = "Distance [km]";
            // 
            // gpsDistanceLabel
            // 
            this.gpsDistanceLabel.Location = new System.Drawing.Point(180, 328);
            this.gpsDistanceLabel.Name = "gpsDistanceLabel";
            this.gpsDistanceLabel.Size = new System.Drawing.Size(110, 13);
            this.gpsDistanceLabel.TabIndex = 144;
            this.gpsDistanceLabel.Text = "---";
            this.gpsDistanceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label63
            // 
            this.label63.AutoSize = true;
            this.label63.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.label63.Location = new System.Drawing.Point(8, 350);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(107, 13);
            this.label63.TabIndex = 145;
            this.label63.Text = "Predicted Landing";
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(16, 372);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(88, 13);
            this.label60.TabIndex = 146;
            this.label60.Text = "Latitude [deg]";
            // 
            // gpsLandingLatitudeLabel
            // 
            this.gpsLandingLatitudeLabel.Location = new System.Drawing.Point(180, 372);
            this.gpsLandingLatitudeLabel.Name = "gpsLandingLatitudeLabel";
            this.gpsLandingLatitudeLabel.Size = new System.Drawing.Size(110, 13);
            this.gpsLandingLatitudeLabel.TabIndex = 147;
            this.gpsLandingLatitudeLabel.Text = "---";
            this.gpsLandingLatitudeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(16, 394);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(95, 13);
            this.label62.TabIndex = 148;
            this.label62.Text = "Longitude [deg]";
            // 
            // gpsLandingLongitudeLabel
            // 
            this.gpsLandingLongitudeLabel.Location = new System.Drawing.Point(180, 394);
            this.gpsLandingLongitudeLabel.Name = "gpsLandingLongitudeLabel";
            this.gpsLandingLongitudeLabel.Size = new System.Drawing.Size(110, 13);
            this.gpsLandingLongitudeLabel.TabIndex = 149;
            this.gpsLandingLongitudeLabel.Text = "---";
            this.gpsLandingLongitudeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label64
            // 
            this.label64.AutoSize = true;
            this.label64.Location = new System.Drawing.Point(16, 416);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(132, 13);
            this.label64.TabIndex = 150;
            this.label64.Text = "Time to Landing [min]";
            // 
            // gpsTimeToLandingLabel
            // 
            this.gpsTimeToLandingLabel.Location = new System.Drawing.Point(180, 416);
            this.gpsTimeToLandingLabel.Name = "gpsTimeToLandingLabel";
            this.gpsTimeToLandingLabel.Size = new System.Drawing.Size(110, 13);
            this.gpsTimeToLandingLabel.TabIndex = 151;
            this.gpsTimeToLandingLabel.Text = "---";
            this.gpsTimeToLandingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(712, 482);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(101, 13);
            this.label61.TabIndex = 153;
            this.label61.Text = "Packets Received";
            // 
            // ptuStatusPictureBox
            // 
            this.ptuStatusPictureBox.Location = new System.Drawing.Point(712, 502);
            this.ptuStatusPictureBox.Name = "ptuStatusPictureBox";
            this.ptuStatusPictureBox.Size = new System.Drawing.Size(25, 25);
            this.ptuStatusPictureBox.TabIndex = 154;
            this.ptuStatusPictureBox.TabStop = false;
            this.ptuStatusPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.ptuStatusPictureBox_Paint);
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(712, 530);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(20, 13);
            this.label39.TabIndex = 155;
            this.label39.Text = "PTU";
            // 
            // ptuxStatusPictureBox
            // 
            this.ptuxStatusPictureBox.Location = new System.Drawing.Point(753, 502);
            this.ptuxStatusPictureBox.Name = "ptuxStatusPictureBox";
            this.ptuxStatusPictureBox.Size = new System.Drawing.Size(25, 25);
            this.ptuxStatusPictureBox.TabIndex = 156;
            this.ptuxStatusPictureBox.TabStop = false;
            this.ptuxStatusPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.ptuxStatusPictureBox_Paint);
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(753, 530);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(26, 13);
            this.label40.TabIndex = 157;
            this.label40.Text = "PTUX";
            // 
            // gpsStatusPictureBox
            // 
            this.gpsStatusPictureBox.Location = new System.Drawing.Point(794, 502);
            this.gpsStatusPictureBox.Name = "gpsStatusPictureBox";
            this.gpsStatusPictureBox.Size = new System.Drawing.Size(25, 25);
            this.gpsStatusPictureBox.TabIndex = 158;
            this.gpsStatusPictureBox.TabStop = false;
            this.gpsStatusPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.gpsStatusPictureBox_Paint);
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(794, 530);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(20, 13);
            this.label41.TabIndex = 159;
            this.label41.Text = "GPS";
            // 
            // gpsxStatusPictureBox
            // 
            this.gpsxStatusPictureBox.Location = new System.Drawing.Point(835, 502);
            this.gpsxStatusPictureBox.Name = "gpsxStatusPictureBox";
            this.gpsxStatusPictureBox.Size = new System.Drawing.Size(25, 25);
            this.gpsxStatusPictureBox.TabIndex = 160;
            this.gpsxStatusPictureBox.TabStop = false;
            this.gpsxStatusPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.gpsxStatusPictureBox_Paint);
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(835, 530);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(26, 13);
            this.label42.TabIndex = 161;
            this.label42.Text = "GPSX";
            // 
            // o3StatusPictureBox
            // 
            this.o3StatusPictureBox.Location = new System.Drawing.Point(876, 502);
            this.o3StatusPictureBox.Name = "o3StatusPictureBox";
            this.o3StatusPictureBox.Size = new System.Drawing.Size(25, 25);
            this.o3StatusPictureBox.TabIndex = 162;
            this.o3StatusPictureBox.TabStop = false;
            this.o3StatusPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.o3StatusPictureBox_Paint);
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(876, 530);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(14, 13);
            this.label43.TabIndex = 163;
            this.label43.Text = "O3";
            // 
            // h2oStatusPictureBox
            // 
            this.h2oStatusPictureBox.Location = new System.Drawing.Point(917, 502);
            this.h2oStatusPictureBox.Name = "h2oStatusPictureBox";
            this.h2oStatusPictureBox.Size = new System.Drawing.Size(25, 25);
            this.h2oStatusPictureBox.TabIndex = 164;
            this.h2oStatusPictureBox.TabStop = false;
            this.h2oStatusPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.h2oStatusPictureBox_Paint);
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(917, 530);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(20, 13);
            this.label44.TabIndex = 165;
            this.label44.Text = "H2O";
            // 
            // otherStatusPictureBox
            // 
            this.otherStatusPictureBox.Location = new System.Drawing.Point(958, 502);
            this.otherStatusPictureBox.Name = "otherStatusPictureBox";
            this.otherStatusPictureBox.Size = new System.Drawing.Size(25, 25);
            this.otherStatusPictureBox.TabIndex = 166;
            this.otherStatusPictureBox.TabStop = false;
            this.otherStatusPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.otherStatusPictureBox_Paint);
            // 
            // label70
            // 
            this.label70.AutoSize = true;
            this.label70.Location = new System.Drawing.Point(958, 530);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(33, 13);
            this.label70.TabIndex = 167;
            this.label70.Text = "Other";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 574);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1016, 22);
            this.statusStrip1.TabIndex = 168;
            this.statusStrip1.Text = "statusStrip1";
            this.statusStrip1.DoubleClick += new System.EventHandler(this.statusStrip1_DoubleClick);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(1001, 17);
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.Text = "Ready";
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gpsNMEAOutputSerialPort
            // 
            this.gpsNMEAOutputSerialPort.BaudRate = 4800;
            // 
            // MainClientForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 596);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.radiosondeGroupBox);
            this.Controls.Add(this.ozonesondeGroupBox);
            this.Controls.Add(this.hygroGroupBox);
            this.Controls.Add(this.timeGroupBox);
            this.Controls.Add(this.gpsGroupBox);
            this.Controls.Add(this.enableDataDisplayCheckBox);
            this.Controls.Add(this.enableDataPlottingCheckBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.numericUpDown1);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label61);
            this.Controls.Add(this.ptuStatusPictureBox);
            this.Controls.Add(this.label39);
            this.Controls.Add(this.ptuxStatusPictureBox);
            this.Controls.Add(this.label40);
            this.Controls.Add(this.gpsStatusPictureBox);
            this.Controls.Add(this.label41);
            this.Controls.Add(this.gpsxStatusPictureBox);
            this.Controls.Add(this.label42);
            this.Controls.Add(this.o3StatusPictureBox);
            this.Controls.Add(this.label43);
            this.Controls.Add(this.h2oStatusPictureBox);
            this.Controls.Add(this.label44);
            this.Controls.Add(this.otherStatusPictureBox);
            this.Controls.Add(this.label70);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "MainClientForm";
            this.Text = "SkySonde Client";
            this.Activated += new System.EventHandler(this.MainClientForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainClientForm_FormClosing);
            this.Load += new System.EventHandler(this.MainClientForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.verticalDirectionPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptuStatusPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ptuxStatusPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpsStatusPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gpsxStatusPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.o3StatusPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.h2oStatusPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.otherStatusPictureBox)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.radiosondeGroupBox.ResumeLayout(false);
            this.radiosondeGroupBox.PerformLayout();
            this.ozonesondeGroupBox.ResumeLayout(false);
            this.ozonesondeGroupBox.PerformLayout();
            this.hygroGroupBox.ResumeLayout(false);
            this.hygroGroupBox.PerformLayout();
            this.timeGroupBox.ResumeLayout(false);
            this.timeGroupBox.PerformLayout();
            this.gpsGroupBox.ResumeLayout(false);
            this.gpsGroupBox.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
