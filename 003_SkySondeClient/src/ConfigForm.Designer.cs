namespace SkySonde_Client
{
  partial class ConfigForm
  {
    /// <summary>
    /// Creates and lays out the controls. The fields are declared in ConfigForm.cs and Dispose is in
    /// ConfigForm.BalloonTab.cs.
    /// </summary>
    private void InitializeComponent()
      {
      this.components = new System.ComponentModel.Container();
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.factoryDefaultsButton = new System.Windows.Forms.Button();
      this.advancedOptionsButton = new System.Windows.Forms.Button();
      this.okButton = new System.Windows.Forms.Button();
      this.acquisitionTabPage = new System.Windows.Forms.TabPage();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.label1 = new System.Windows.Forms.Label();
      this.dataSourceComboBox = new System.Windows.Forms.ComboBox();
      this.label2 = new System.Windows.Forms.Label();
      this.iMetServerAddressTextBox = new System.Windows.Forms.TextBox();
      this.label24 = new System.Windows.Forms.Label();
      this.iMetServerPortTextBox = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.rawFileTextBox = new System.Windows.Forms.TextBox();
      this.rawFileButton = new System.Windows.Forms.Button();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.label6 = new System.Windows.Forms.Label();
      this.outputDirectoryTextBox = new System.Windows.Forms.TextBox();
      this.outputDirectoryButton = new System.Windows.Forms.Button();
      this.label7 = new System.Windows.Forms.Label();
      this.balloonCompatibleFlightNameTextBox = new System.Windows.Forms.TextBox();
      this.label9 = new System.Windows.Forms.Label();
      this.groupBox6 = new System.Windows.Forms.GroupBox();
      this.label77 = new System.Windows.Forms.Label();
      this.radiosondeTypeComboBox = new System.Windows.Forms.ComboBox();
      this.label16 = new System.Windows.Forms.Label();
      this.iMetSerialNumberTextBox = new System.Windows.Forms.TextBox();
      this.label37 = new System.Windows.Forms.Label();
      this.pressureAltitudeSourceComboBox = new System.Windows.Forms.ComboBox();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.enableGPSNMEAOutputCheckBox = new System.Windows.Forms.CheckBox();
      this.label8 = new System.Windows.Forms.Label();
      this.gpsNMEAOutputPortComboBox = new System.Windows.Forms.ComboBox();
      this.stationTabPage = new System.Windows.Forms.TabPage();
      this.stationDefaultsComboBox = new System.Windows.Forms.ComboBox();
      this.groupBox7 = new System.Windows.Forms.GroupBox();
      this.label17 = new System.Windows.Forms.Label();
      this.stationNameTextBox = new System.Windows.Forms.TextBox();
      this.label34 = new System.Windows.Forms.Label();
      this.stationNameAbbreviationTextBox = new System.Windows.Forms.TextBox();
      this.label18 = new System.Windows.Forms.Label();
      this.stationLatitudeTextBox = new System.Windows.Forms.TextBox();
      this.label25 = new System.Windows.Forms.Label();
      this.label19 = new System.Windows.Forms.Label();
      this.stationLongitudeTextBox = new System.Windows.Forms.TextBox();
      this.label26 = new System.Windows.Forms.Label();
      this.label20 = new System.Windows.Forms.Label();
      this.stationAltitudeTextBox = new System.Windows.Forms.TextBox();
      this.label27 = new System.Windows.Forms.Label();
      this.groupBox8 = new System.Windows.Forms.GroupBox();
      this.useFirstRadiosondePacketCheckBox = new System.Windows.Forms.CheckBox();
      this.label21 = new System.Windows.Forms.Label();
      this.stationPressureTextBox = new System.Windows.Forms.TextBox();
      this.label28 = new System.Windows.Forms.Label();
      this.label22 = new System.Windows.Forms.Label();
      this.stationTemperatureTextBox = new System.Windows.Forms.TextBox();
      this.label29 = new System.Windows.Forms.Label();
      this.label23 = new System.Windows.Forms.Label();
      this.stationHumidityTextBox = new System.Windows.Forms.TextBox();
      this.label30 = new System.Windows.Forms.Label();
      this.label62 = new System.Windows.Forms.Label();
      this.stationWindSpeedTextBox = new System.Windows.Forms.TextBox();
      this.label65 = new System.Windows.Forms.Label();
      this.label63 = new System.Windows.Forms.Label();
      this.stationWindDirTextBox = new System.Windows.Forms.TextBox();
      this.label64 = new System.Windows.Forms.Label();
      this.label61 = new System.Windows.Forms.Label();
      this.useFirstRadiosondePacketWarningTextBox = new System.Windows.Forms.RichTextBox();
      this.groupBox12 = new System.Windows.Forms.GroupBox();
      this.label46 = new System.Windows.Forms.Label();
      this.stationLandingAltitudeTextBox = new System.Windows.Forms.TextBox();
      this.label47 = new System.Windows.Forms.Label();
      this.balloonTabPage = new System.Windows.Forms.TabPage();
      this.defaultBalloonConfigurationComboBox = new System.Windows.Forms.ComboBox();
      this.groupBox9 = new System.Windows.Forms.GroupBox();
      this.label70 = new System.Windows.Forms.Label();
      this.balloonFillGasComboBox = new System.Windows.Forms.ComboBox();
      this.fillGasQuestionButton = new System.Windows.Forms.Button();
      this.label72 = new System.Windows.Forms.Label();
      this.balloonTypeComboBox = new System.Windows.Forms.ComboBox();
      this.label69 = new System.Windows.Forms.Label();
      this.balloonWeightTextBox = new System.Windows.Forms.TextBox();
      this.label73 = new System.Windows.Forms.Label();
      this.otherWeightWhileFillingTextBox = new System.Windows.Forms.TextBox();
      this.balloonOtherWeightWhileFillingButton = new System.Windows.Forms.Button();
      this.label68 = new System.Windows.Forms.Label();
      this.payloadWeightTextBox = new System.Windows.Forms.TextBox();
      this.payloadWeightButton = new System.Windows.Forms.Button();
      this.label48 = new System.Windows.Forms.Label();
      this.liftPercentageTextBox = new System.Windows.Forms.TextBox();
      this.liftPercentageQuestionButton = new System.Windows.Forms.Button();
      this.label67 = new System.Windows.Forms.Label();
      this.fillingPayoffWeightTextBox = new System.Windows.Forms.TextBox();
      this.calculatePayoffWeightButton = new System.Windows.Forms.Button();
      this.label66 = new System.Windows.Forms.Label();
      this.label71 = new System.Windows.Forms.Label();
      this.unwinderLengthComboBox = new System.Windows.Forms.ComboBox();
      this.unwinderUnitConversionLabel = new System.Windows.Forms.Label();
      this.label74 = new System.Windows.Forms.Label();
      this.parachuteTypeComboBox = new System.Windows.Forms.ComboBox();
      this.groupBox15 = new System.Windows.Forms.GroupBox();
      this.label78 = new System.Windows.Forms.Label();
      this.riseRatesForPredictionComboBox = new System.Windows.Forms.ComboBox();
      this.label79 = new System.Windows.Forms.Label();
      this.balloonCeilingForPredictionTextBox = new System.Windows.Forms.TextBox();
      this.label80 = new System.Windows.Forms.Label();
      this.label75 = new System.Windows.Forms.Label();
      this.notesAboutTheFlightRichTextBox = new System.Windows.Forms.RichTextBox();
      this.ozoneTabPage = new System.Windows.Forms.TabPage();
      this.panel1 = new System.Windows.Forms.Panel();
      this.ozonesondeAttachecCheckBox = new System.Windows.Forms.CheckBox();
      this.groupBox4 = new System.Windows.Forms.GroupBox();
      this.label10 = new System.Windows.Forms.Label();
      this.ozoneSeriaNumberTextBox = new System.Windows.Forms.TextBox();
      this.label11 = new System.Windows.Forms.Label();
      this.ozoneCellBackgroundTextBox = new System.Windows.Forms.TextBox();
      this.label31 = new System.Windows.Forms.Label();
      this.label12 = new System.Windows.Forms.Label();
      this.ozonePumpFlowrateTextBox = new System.Windows.Forms.TextBox();
      this.label32 = new System.Windows.Forms.Label();
      this.label13 = new System.Windows.Forms.Label();
      this.ozoneRHFlowrateCorrectionTextBox = new System.Windows.Forms.TextBox();
      this.label33 = new System.Windows.Forms.Label();
      this.groupBox10 = new System.Windows.Forms.GroupBox();
      this.label41 = new System.Windows.Forms.Label();
      this.ozoneLabTemperatureTextBox = new System.Windows.Forms.TextBox();
      this.label44 = new System.Windows.Forms.Label();
      this.ozoneLabHumidityTextBox = new System.Windows.Forms.TextBox();
      this.label59 = new System.Windows.Forms.Label();
      this.labPressureDuringFlowrateMeasTextBox = new System.Windows.Forms.TextBox();
      this.label43 = new System.Windows.Forms.Label();
      this.pumpTempDuringFlowrateMeasTextBox = new System.Windows.Forms.TextBox();
      this.label42 = new System.Windows.Forms.Label();
      this.samplingHumidityDuringFlowrateMeasTextBox = new System.Windows.Forms.TextBox();
      this.calculateFlowrateButton = new System.Windows.Forms.Button();
      this.groupBox5 = new System.Windows.Forms.GroupBox();
      this.pumpEfficiencyCorrectionComboBox = new System.Windows.Forms.ComboBox();
      this.label49 = new System.Windows.Forms.Label();
      this.pumpEfficiencyCorrectionRichTextBox = new System.Windows.Forms.RichTextBox();
      this.groupBox11 = new System.Windows.Forms.GroupBox();
      this.ozoneSolutionComboBox = new System.Windows.Forms.ComboBox();
      this.label45 = new System.Windows.Forms.Label();
      this.ozoneSolutionTextBox = new System.Windows.Forms.TextBox();
      this.label60 = new System.Windows.Forms.Label();
      this.ozoneSolutionVolumeTextBox = new System.Windows.Forms.TextBox();
      this.ozoneMetaTabPage = new System.Windows.Forms.TabPage();
      this.gruanOzoneGroupBox = new System.Windows.Forms.GroupBox();
      this.label57 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.sondeInitialPreparationDateTimePicker = new System.Windows.Forms.DateTimePicker();
      this.label39 = new System.Windows.Forms.Label();
      this.eccPumpCurrentFromTestUnitTextBox = new System.Windows.Forms.TextBox();
      this.label40 = new System.Windows.Forms.Label();
      this.label50 = new System.Windows.Forms.Label();
      this.eccPumpPressureFromLabelTextBox = new System.Windows.Forms.TextBox();
      this.label51 = new System.Windows.Forms.Label();
      this.label52 = new System.Windows.Forms.Label();
      this.eccPumpVacuumFromLabelTextBox = new System.Windows.Forms.TextBox();
      this.label53 = new System.Windows.Forms.Label();
      this.label36 = new System.Windows.Forms.Label();
      this.backgroundCurrentBeforeExposureToO3TextBox = new System.Windows.Forms.TextBox();
      this.label38 = new System.Windows.Forms.Label();
      this.label35 = new System.Windows.Forms.Label();
      this.timeToDropFrom4To1p5uATextBox = new System.Windows.Forms.TextBox();
      this.label5 = new System.Windows.Forms.Label();
      this.label54 = new System.Windows.Forms.Label();
      this.backgroundCurrent10MinutesAfterO3ExposureTextBox = new System.Windows.Forms.TextBox();
      this.label55 = new System.Windows.Forms.Label();
      this.label56 = new System.Windows.Forms.Label();
      this.cathodeSolutionNumberOrDateTextBox = new System.Windows.Forms.TextBox();
      this.label76 = new System.Windows.Forms.Label();
      this.adSystemComboBox = new System.Windows.Forms.ComboBox();
      this.hygroTabPage = new System.Windows.Forms.TabPage();
      this.panel2 = new System.Windows.Forms.Panel();
      this.hygrometerAttachedCheckBox = new System.Windows.Forms.CheckBox();
      this.groupBox13 = new System.Windows.Forms.GroupBox();
      this.hygroMirrorCalLabel = new System.Windows.Forms.Label();
      this.hygroMirrorNumberComboBox = new System.Windows.Forms.ComboBox();
      this.hygroIgnoreCalibrationPacketsCheckBox = new System.Windows.Forms.CheckBox();
      this.multipleInstrumentsTabPage = new System.Windows.Forms.TabPage();
      this.groupBox14 = new System.Windows.Forms.GroupBox();
      this.richTextBox1 = new System.Windows.Forms.RichTextBox();
      this.multipleOzonesondesCheckBox = new System.Windows.Forms.CheckBox();
      this.multipleOzonesondesPanel = new System.Windows.Forms.Panel();
      this.label15 = new System.Windows.Forms.Label();
      this.ozonesondeChainNumberComboBox = new System.Windows.Forms.ComboBox();
      this.richTextBox2 = new System.Windows.Forms.RichTextBox();
      this.multipleHygrometersCheckBox = new System.Windows.Forms.CheckBox();
      this.multipleHygrometersPanel = new System.Windows.Forms.Panel();
      this.label14 = new System.Windows.Forms.Label();
      this.hygrometerChainNumberComboBox = new System.Windows.Forms.ComboBox();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.otherInstrumentsTabPage = new System.Windows.Forms.TabPage();
      this.label58 = new System.Windows.Forms.Label();
      this.instrumentPluginsCheckedListBox = new System.Windows.Forms.CheckedListBox();
      this.pluginDescriptionRichTextBox = new System.Windows.Forms.RichTextBox();
      this.instrumentPluginsConfigPanel = new System.Windows.Forms.Panel();
      this.openRAWFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.outputDirectoryFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
      this.bkgOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.effOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.tabControl1.SuspendLayout();
      this.acquisitionTabPage.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.groupBox6.SuspendLayout();
      this.groupBox3.SuspendLayout();
      this.stationTabPage.SuspendLayout();
      this.groupBox7.SuspendLayout();
      this.groupBox8.SuspendLayout();
      this.groupBox12.SuspendLayout();
      this.balloonTabPage.SuspendLayout();
      this.groupBox9.SuspendLayout();
      this.groupBox15.SuspendLayout();
      this.ozoneTabPage.SuspendLayout();
      this.panel1.SuspendLayout();
      this.groupBox4.SuspendLayout();
      this.groupBox10.SuspendLayout();
      this.groupBox5.SuspendLayout();
      this.groupBox11.SuspendLayout();
      this.ozoneMetaTabPage.SuspendLayout();
      this.gruanOzoneGroupBox.SuspendLayout();
      this.hygroTabPage.SuspendLayout();
      this.panel2.SuspendLayout();
      this.groupBox13.SuspendLayout();
      this.multipleInstrumentsTabPage.SuspendLayout();
      this.groupBox14.SuspendLayout();
      this.multipleOzonesondesPanel.SuspendLayout();
      this.multipleHygrometersPanel.SuspendLayout();
      this.otherInstrumentsTabPage.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // openRAWFileDialog
      // 
      this.openRAWFileDialog.Filter = "RAW files (*.raw)|*.raw|All files (*.*)|*.*";
      // 
      // outputDirectoryFolderBrowserDialog
      // 
      // 
      // bkgOpenFileDialog
      // 
      // 
      // effOpenFileDialog
      // 
      // 
      // tabControl1
      // 
      this.tabControl1.Controls.Add(this.acquisitionTabPage);
      this.tabControl1.Controls.Add(this.stationTabPage);
      this.tabControl1.Controls.Add(this.balloonTabPage);
      this.tabControl1.Controls.Add(this.ozoneTabPage);
      this.tabControl1.Controls.Add(this.ozoneMetaTabPage);
      this.tabControl1.Controls.Add(this.hygroTabPage);
      this.tabControl1.Controls.Add(this.multipleInstrumentsTabPage);
      this.tabControl1.Controls.Add(this.otherInstrumentsTabPage);
      this.tabControl1.Location = new System.Drawing.Point(12, 12);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new System.Drawing.Size(760, 540);
      this.tabControl1.TabIndex = 0;
      this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
      // 
      // factoryDefaultsButton
      // 
      this.factoryDefaultsButton.UseVisualStyleBackColor = true;
      this.factoryDefaultsButton.Location = new System.Drawing.Point(12, 562);
      this.factoryDefaultsButton.Name = "factoryDefaultsButton";
      this.factoryDefaultsButton.Size = new System.Drawing.Size(130, 23);
      this.factoryDefaultsButton.TabIndex = 1;
      this.factoryDefaultsButton.Text = "Factory Defaults";
      this.factoryDefaultsButton.Click += new System.EventHandler(this.factoryDefaultsButton_Click);
      // 
      // advancedOptionsButton
      // 
      this.advancedOptionsButton.UseVisualStyleBackColor = true;
      this.advancedOptionsButton.Location = new System.Drawing.Point(150, 562);
      this.advancedOptionsButton.Name = "advancedOptionsButton";
      this.advancedOptionsButton.Size = new System.Drawing.Size(130, 23);
      this.advancedOptionsButton.TabIndex = 2;
      this.advancedOptionsButton.Text = "Advanced Options...";
      this.advancedOptionsButton.Click += new System.EventHandler(this.advancedOptionsButton_Click);
      // 
      // okButton
      // 
      this.okButton.UseVisualStyleBackColor = true;
      this.okButton.Location = new System.Drawing.Point(672, 562);
      this.okButton.Name = "okButton";
      this.okButton.Size = new System.Drawing.Size(100, 23);
      this.okButton.TabIndex = 3;
      this.okButton.Text = "OK";
      this.okButton.Click += new System.EventHandler(this.okButton_Click);
      // 
      // acquisitionTabPage
      // 
      this.acquisitionTabPage.Controls.Add(this.groupBox1);
      this.acquisitionTabPage.Controls.Add(this.groupBox2);
      this.acquisitionTabPage.Controls.Add(this.groupBox6);
      this.acquisitionTabPage.Controls.Add(this.groupBox3);
      this.acquisitionTabPage.Padding = new System.Windows.Forms.Padding(3);
      this.acquisitionTabPage.UseVisualStyleBackColor = true;
      this.acquisitionTabPage.Name = "acquisitionTabPage";
      this.acquisitionTabPage.TabIndex = 0;
      this.acquisitionTabPage.Text = "Data Source / Output";
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.dataSourceComboBox);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.iMetServerAddressTextBox);
      this.groupBox1.Controls.Add(this.label24);
      this.groupBox1.Controls.Add(this.iMetServerPortTextBox);
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Controls.Add(this.rawFileTextBox);
      this.groupBox1.Controls.Add(this.rawFileButton);
      this.groupBox1.TabStop = false;
      this.groupBox1.Location = new System.Drawing.Point(6, 6);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(740, 110);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.Text = "Data Source";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(10, 25);
      this.label1.Name = "label1";
      this.label1.TabIndex = 0;
      this.label1.Text = "Data Source:";
      // 
      // dataSourceComboBox
      // 
      this.dataSourceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.dataSourceComboBox.FormattingEnabled = true;
      this.dataSourceComboBox.Items.AddRange(new object[] {
        "SkySonde Server",
        "RAW File"});
      this.dataSourceComboBox.Location = new System.Drawing.Point(200, 22);
      this.dataSourceComboBox.Name = "dataSourceComboBox";
      this.dataSourceComboBox.Size = new System.Drawing.Size(200, 21);
      this.dataSourceComboBox.TabIndex = 1;
      this.dataSourceComboBox.SelectedIndexChanged += new System.EventHandler(this.dataSourceComboBox_SelectedIndexChanged);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(10, 52);
      this.label2.Name = "label2";
      this.label2.TabIndex = 2;
      this.label2.Text = "Server Address:";
      // 
      // iMetServerAddressTextBox
      // 
      this.iMetServerAddressTextBox.Location = new System.Drawing.Point(200, 49);
      this.iMetServerAddressTextBox.Name = "iMetServerAddressTextBox";
      this.iMetServerAddressTextBox.Size = new System.Drawing.Size(200, 20);
      this.iMetServerAddressTextBox.TabIndex = 3;
      // 
      // label24
      // 
      this.label24.AutoSize = true;
      this.label24.Location = new System.Drawing.Point(420, 52);
      this.label24.Name = "label24";
      this.label24.TabIndex = 4;
      this.label24.Text = "Server Port:";
      // 
      // iMetServerPortTextBox
      // 
      this.iMetServerPortTextBox.Location = new System.Drawing.Point(500, 49);
      this.iMetServerPortTextBox.Name = "iMetServerPortTextBox";
      this.iMetServerPortTextBox.Size = new System.Drawing.Size(80, 20);
      this.iMetServerPortTextBox.TabIndex = 5;
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(10, 79);
      this.label3.Name = "label3";
      this.label3.TabIndex = 6;
      this.label3.Text = "RAW File to Reprocess:";
      // 
      // rawFileTextBox
      // 
      this.rawFileTextBox.Location = new System.Drawing.Point(200, 76);
      this.rawFileTextBox.Name = "rawFileTextBox";
      this.rawFileTextBox.Size = new System.Drawing.Size(440, 20);
      this.rawFileTextBox.TabIndex = 7;
      // 
      // rawFileButton
      // 
      this.rawFileButton.UseVisualStyleBackColor = true;
      this.rawFileButton.Location = new System.Drawing.Point(650, 75);
      this.rawFileButton.Name = "rawFileButton";
      this.rawFileButton.Size = new System.Drawing.Size(80, 23);
      this.rawFileButton.TabIndex = 8;
      this.rawFileButton.Text = "Browse...";
      this.rawFileButton.Click += new System.EventHandler(this.rawFileButton_Click);
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.label6);
      this.groupBox2.Controls.Add(this.outputDirectoryTextBox);
      this.groupBox2.Controls.Add(this.outputDirectoryButton);
      this.groupBox2.Controls.Add(this.label7);
      this.groupBox2.Controls.Add(this.balloonCompatibleFlightNameTextBox);
      this.groupBox2.Controls.Add(this.label9);
      this.groupBox2.TabStop = false;
      this.groupBox2.Location = new System.Drawing.Point(6, 122);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(740, 85);
      this.groupBox2.TabIndex = 1;
      this.groupBox2.Text = "Output";
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(10, 25);
      this.label6.Name = "label6";
      this.label6.TabIndex = 0;
      this.label6.Text = "Output Directory:";
      // 
      // outputDirectoryTextBox
      // 
      this.outputDirectoryTextBox.Location = new System.Drawing.Point(200, 22);
      this.outputDirectoryTextBox.Name = "outputDirectoryTextBox";
      this.outputDirectoryTextBox.Size = new System.Drawing.Size(440, 20);
      this.outputDirectoryTextBox.TabIndex = 1;
      // 
      // outputDirectoryButton
      // 
      this.outputDirectoryButton.UseVisualStyleBackColor = true;
      this.outputDirectoryButton.Location = new System.Drawing.Point(650, 21);
      this.outputDirectoryButton.Name = "outputDirectoryButton";
      this.outputDirectoryButton.Size = new System.Drawing.Size(80, 23);
      this.outputDirectoryButton.TabIndex = 2;
      this.outputDirectoryButton.Text = "Browse...";
      this.outputDirectoryButton.Click += new System.EventHandler(this.outputDirectoryButton_Click);
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(10, 52);
      this.label7.Name = "label7";
      this.label7.TabIndex = 3;
      this.label7.Text = "Flight Name:";
      // 
      // balloonCompatibleFlightNameTextBox
      // 
      this.balloonCompatibleFlightNameTextBox.Location = new System.Drawing.Point(200, 49);
      this.balloonCompatibleFlightNameTextBox.Name = "balloonCompatibleFlightNameTextBox";
      this.balloonCompatibleFlightNameTextBox.Size = new System.Drawing.Size(200, 20);
      this.balloonCompatibleFlightNameTextBox.TabIndex = 4;
      this.balloonCompatibleFlightNameTextBox.TextChanged += new System.EventHandler(this.TextBoxChangeRedWhenEmpty);
      // 
      // label9
      // 
      this.label9.AutoSize = true;
      this.label9.Location = new System.Drawing.Point(410, 52);
      this.label9.Name = "label9";
      this.label9.TabIndex = 5;
      this.label9.Text = "(lower case; names the output folder and files)";
      // 
      // groupBox6
      // 
      this.groupBox6.Controls.Add(this.label77);
      this.groupBox6.Controls.Add(this.radiosondeTypeComboBox);
      this.groupBox6.Controls.Add(this.label16);
      this.groupBox6.Controls.Add(this.iMetSerialNumberTextBox);
      this.groupBox6.Controls.Add(this.label37);
      this.groupBox6.Controls.Add(this.pressureAltitudeSourceComboBox);
      this.groupBox6.TabStop = false;
      this.groupBox6.Location = new System.Drawing.Point(6, 213);
      this.groupBox6.Name = "groupBox6";
      this.groupBox6.Size = new System.Drawing.Size(740, 110);
      this.groupBox6.TabIndex = 2;
      this.groupBox6.Text = "Radiosonde";
      // 
      // label77
      // 
      this.label77.AutoSize = true;
      this.label77.Location = new System.Drawing.Point(10, 25);
      this.label77.Name = "label77";
      this.label77.TabIndex = 0;
      this.label77.Text = "Radiosonde Type:";
      // 
      // radiosondeTypeComboBox
      // 
      this.radiosondeTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.radiosondeTypeComboBox.FormattingEnabled = true;
      this.radiosondeTypeComboBox.Items.AddRange(new object[] {
        "iMet-1",
        "iMet-4",
        "iMet-54"});
      this.radiosondeTypeComboBox.Location = new System.Drawing.Point(200, 22);
      this.radiosondeTypeComboBox.Name = "radiosondeTypeComboBox";
      this.radiosondeTypeComboBox.Size = new System.Drawing.Size(150, 21);
      this.radiosondeTypeComboBox.TabIndex = 1;
      // 
      // label16
      // 
      this.label16.AutoSize = true;
      this.label16.Location = new System.Drawing.Point(10, 52);
      this.label16.Name = "label16";
      this.label16.TabIndex = 2;
      this.label16.Text = "Radiosonde Serial Number:";
      // 
      // iMetSerialNumberTextBox
      // 
      this.iMetSerialNumberTextBox.Location = new System.Drawing.Point(200, 49);
      this.iMetSerialNumberTextBox.Name = "iMetSerialNumberTextBox";
      this.iMetSerialNumberTextBox.Size = new System.Drawing.Size(150, 20);
      this.iMetSerialNumberTextBox.TabIndex = 3;
      // 
      // label37
      // 
      this.label37.AutoSize = true;
      this.label37.Location = new System.Drawing.Point(10, 79);
      this.label37.Name = "label37";
      this.label37.TabIndex = 4;
      this.label37.Text = "Pressure/Altitude Source:";
      // 
      // pressureAltitudeSourceComboBox
      // 
      this.pressureAltitudeSourceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.pressureAltitudeSourceComboBox.FormattingEnabled = true;
      this.pressureAltitudeSourceComboBox.Items.AddRange(new object[] {
        "iMet Radiosonde",
        "GPS",
        "Intersema on Hygrometer"});
      this.pressureAltitudeSourceComboBox.Location = new System.Drawing.Point(200, 76);
      this.pressureAltitudeSourceComboBox.Name = "pressureAltitudeSourceComboBox";
      this.pressureAltitudeSourceComboBox.Size = new System.Drawing.Size(200, 21);
      this.pressureAltitudeSourceComboBox.TabIndex = 5;
      // 
      // groupBox3
      // 
      this.groupBox3.Controls.Add(this.enableGPSNMEAOutputCheckBox);
      this.groupBox3.Controls.Add(this.label8);
      this.groupBox3.Controls.Add(this.gpsNMEAOutputPortComboBox);
      this.groupBox3.TabStop = false;
      this.groupBox3.Location = new System.Drawing.Point(6, 329);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new System.Drawing.Size(740, 80);
      this.groupBox3.TabIndex = 3;
      this.groupBox3.Text = "GPS NMEA Output";
      // 
      // enableGPSNMEAOutputCheckBox
      // 
      this.enableGPSNMEAOutputCheckBox.AutoSize = true;
      this.enableGPSNMEAOutputCheckBox.UseVisualStyleBackColor = true;
      this.enableGPSNMEAOutputCheckBox.Location = new System.Drawing.Point(10, 22);
      this.enableGPSNMEAOutputCheckBox.Name = "enableGPSNMEAOutputCheckBox";
      this.enableGPSNMEAOutputCheckBox.TabIndex = 0;
      this.enableGPSNMEAOutputCheckBox.Text = "Send GPS positions as NMEA sentences to a serial port";
      // 
      // label8
      // 
      this.label8.AutoSize = true;
      this.label8.Location = new System.Drawing.Point(10, 52);
      this.label8.Name = "label8";
      this.label8.TabIndex = 1;
      this.label8.Text = "Serial Port:";
      // 
      // gpsNMEAOutputPortComboBox (the machine's serial ports)
      // 
      this.gpsNMEAOutputPortComboBox.FormattingEnabled = true;
      this.gpsNMEAOutputPortComboBox.Items.AddRange(System.IO.Ports.SerialPort.GetPortNames());
      this.gpsNMEAOutputPortComboBox.Location = new System.Drawing.Point(200, 49);
      this.gpsNMEAOutputPortComboBox.Name = "gpsNMEAOutputPortComboBox";
      this.gpsNMEAOutputPortComboBox.Size = new System.Drawing.Size(120, 21);
      this.gpsNMEAOutputPortComboBox.TabIndex = 2;
      // 
      // stationTabPage
      // 
      this.stationTabPage.Controls.Add(this.stationDefaultsComboBox);
      this.stationTabPage.Controls.Add(this.groupBox7);
      this.stationTabPage.Controls.Add(this.groupBox8);
      this.stationTabPage.Controls.Add(this.groupBox12);
      this.stationTabPage.Padding = new System.Windows.Forms.Padding(3);
      this.stationTabPage.UseVisualStyleBackColor = true;
      this.stationTabPage.Name = "stationTabPage";
      this.stationTabPage.TabIndex = 1;
      this.stationTabPage.Text = "Station";
      // 
      // stationDefaultsComboBox (filled by LoadXMLStationDefaults: starts empty so item i is station i)
      // 
      this.stationDefaultsComboBox.FormattingEnabled = true;
      this.stationDefaultsComboBox.Location = new System.Drawing.Point(6, 8);
      this.stationDefaultsComboBox.Name = "stationDefaultsComboBox";
      this.stationDefaultsComboBox.Size = new System.Drawing.Size(300, 21);
      this.stationDefaultsComboBox.TabIndex = 0;
      this.stationDefaultsComboBox.Text = "Load Default Station Settings...";
      this.stationDefaultsComboBox.SelectedIndexChanged += new System.EventHandler(this.defaultsComboBox_SelectedIndexChanged);
      this.stationDefaultsComboBox.Leave += new System.EventHandler(this.stationDefaultsComboBox_Leave);
      // 
      // groupBox7
      // 
      this.groupBox7.Controls.Add(this.label17);
      this.groupBox7.Controls.Add(this.stationNameTextBox);
      this.groupBox7.Controls.Add(this.label34);
      this.groupBox7.Controls.Add(this.stationNameAbbreviationTextBox);
      this.groupBox7.Controls.Add(this.label18);
      this.groupBox7.Controls.Add(this.stationLatitudeTextBox);
      this.groupBox7.Controls.Add(this.label25);
      this.groupBox7.Controls.Add(this.label19);
      this.groupBox7.Controls.Add(this.stationLongitudeTextBox);
      this.groupBox7.Controls.Add(this.label26);
      this.groupBox7.Controls.Add(this.label20);
      this.groupBox7.Controls.Add(this.stationAltitudeTextBox);
      this.groupBox7.Controls.Add(this.label27);
      this.groupBox7.TabStop = false;
      this.groupBox7.Location = new System.Drawing.Point(6, 38);
      this.groupBox7.Name = "groupBox7";
      this.groupBox7.Size = new System.Drawing.Size(740, 165);
      this.groupBox7.TabIndex = 1;
      this.groupBox7.Text = "Location";
      // 
      // label17
      // 
      this.label17.AutoSize = true;
      this.label17.Location = new System.Drawing.Point(10, 25);
      this.label17.Name = "label17";
      this.label17.TabIndex = 0;
      this.label17.Text = "Station Name:";
      // 
      // stationNameTextBox
      // 
      this.stationNameTextBox.Location = new System.Drawing.Point(200, 22);
      this.stationNameTextBox.Name = "stationNameTextBox";
      this.stationNameTextBox.Size = new System.Drawing.Size(250, 20);
      this.stationNameTextBox.TabIndex = 1;
      this.stationNameTextBox.TextChanged += new System.EventHandler(this.TextBoxChangeRedWhenEmpty);
      // 
      // label34
      // 
      this.label34.AutoSize = true;
      this.label34.Location = new System.Drawing.Point(10, 52);
      this.label34.Name = "label34";
      this.label34.TabIndex = 2;
      this.label34.Text = "Station Name Abbreviation:";
      // 
      // stationNameAbbreviationTextBox
      // 
      this.stationNameAbbreviationTextBox.Location = new System.Drawing.Point(200, 49);
      this.stationNameAbbreviationTextBox.Name = "stationNameAbbreviationTextBox";
      this.stationNameAbbreviationTextBox.Size = new System.Drawing.Size(100, 20);
      this.stationNameAbbreviationTextBox.TabIndex = 3;
      // 
      // label18
      // 
      this.label18.AutoSize = true;
      this.label18.Location = new System.Drawing.Point(10, 79);
      this.label18.Name = "label18";
      this.label18.TabIndex = 4;
      this.label18.Text = "Latitude:";
      // 
      // stationLatitudeTextBox
      // 
      this.stationLatitudeTextBox.Location = new System.Drawing.Point(200, 76);
      this.stationLatitudeTextBox.Name = "stationLatitudeTextBox";
      this.stationLatitudeTextBox.Size = new System.Drawing.Size(120, 20);
      this.stationLatitudeTextBox.TabIndex = 5;
      this.stationLatitudeTextBox.TextChanged += new System.EventHandler(this.TextBoxChangeRedWhenEmpty);
      // 
      // label25
      // 
      this.label25.AutoSize = true;
      this.label25.Location = new System.Drawing.Point(326, 79);
      this.label25.Name = "label25";
      this.label25.TabIndex = 6;
      this.label25.Text = "deg (north positive)";
      // 
      // label19
      // 
      this.label19.AutoSize = true;
      this.label19.Location = new System.Drawing.Point(10, 106);
      this.label19.Name = "label19";
      this.label19.TabIndex = 7;
      this.label19.Text = "Longitude:";
      // 
      // stationLongitudeTextBox
      // 
      this.stationLongitudeTextBox.Location = new System.Drawing.Point(200, 103);
      this.stationLongitudeTextBox.Name = "stationLongitudeTextBox";
      this.stationLongitudeTextBox.Size = new System.Drawing.Size(120, 20);
      this.stationLongitudeTextBox.TabIndex = 8;
      this.stationLongitudeTextBox.TextChanged += new System.EventHandler(this.TextBoxChangeRedWhenEmpty);
      // 
      // label26
      // 
      this.label26.AutoSize = true;
      this.label26.Location = new System.Drawing.Point(326, 106);
      this.label26.Name = "label26";
      this.label26.TabIndex = 9;
      this.label26.Text = "deg (east positive)";
      // 
      // label20
      // 
      this.label20.AutoSize = true;
      this.label20.Location = new System.Drawing.Point(10, 133);
      this.label20.Name = "label20";
      this.label20.TabIndex = 10;
      this.label20.Text = "Altitude:";
      // 
      // stationAltitudeTextBox
      // 
      this.stationAltitudeTextBox.Location = new System.Drawing.Point(200, 130);
      this.stationAltitudeTextBox.Name = "stationAltitudeTextBox";
      this.stationAltitudeTextBox.Size = new System.Drawing.Size(120, 20);
      this.stationAltitudeTextBox.TabIndex = 11;
      this.stationAltitudeTextBox.TextChanged += new System.EventHandler(this.TextBoxChangeRedWhenEmpty);
      // 
      // label27
      // 
      this.label27.AutoSize = true;
      this.label27.Location = new System.Drawing.Point(326, 133);
      this.label27.Name = "label27";
      this.label27.TabIndex = 12;
      this.label27.Text = "m";
      // 
      // groupBox8
      // 
      this.groupBox8.Controls.Add(this.useFirstRadiosondePacketCheckBox);
      this.groupBox8.Controls.Add(this.label21);
      this.groupBox8.Controls.Add(this.stationPressureTextBox);
      this.groupBox8.Controls.Add(this.label28);
      this.groupBox8.Controls.Add(this.label22);
      this.groupBox8.Controls.Add(this.stationTemperatureTextBox);
      this.groupBox8.Controls.Add(this.label29);
      this.groupBox8.Controls.Add(this.label23);
      this.groupBox8.Controls.Add(this.stationHumidityTextBox);
      this.groupBox8.Controls.Add(this.label30);
      this.groupBox8.Controls.Add(this.label62);
      this.groupBox8.Controls.Add(this.stationWindSpeedTextBox);
      this.groupBox8.Controls.Add(this.label65);
      this.groupBox8.Controls.Add(this.label63);
      this.groupBox8.Controls.Add(this.stationWindDirTextBox);
      this.groupBox8.Controls.Add(this.label64);
      this.groupBox8.Controls.Add(this.label61);
      this.groupBox8.Controls.Add(this.useFirstRadiosondePacketWarningTextBox);
      this.groupBox8.TabStop = false;
      this.groupBox8.Location = new System.Drawing.Point(6, 209);
      this.groupBox8.Name = "groupBox8";
      this.groupBox8.Size = new System.Drawing.Size(740, 200);
      this.groupBox8.TabIndex = 2;
      this.groupBox8.Text = "Surface Conditions";
      // 
      // useFirstRadiosondePacketCheckBox
      // 
      this.useFirstRadiosondePacketCheckBox.AutoSize = true;
      this.useFirstRadiosondePacketCheckBox.UseVisualStyleBackColor = true;
      this.useFirstRadiosondePacketCheckBox.Location = new System.Drawing.Point(10, 22);
      this.useFirstRadiosondePacketCheckBox.Name = "useFirstRadiosondePacketCheckBox";
      this.useFirstRadiosondePacketCheckBox.TabIndex = 0;
      this.useFirstRadiosondePacketCheckBox.Text = "Take pressure, temperature and humidity from the first radiosonde packet";
      this.useFirstRadiosondePacketCheckBox.CheckedChanged += new System.EventHandler(this.useFirstRadiosondePacketCheckBox_CheckedChanged);
      // 
      // label21
      // 
      this.label21.AutoSize = true;
      this.label21.Location = new System.Drawing.Point(10, 52);
      this.label21.Name = "label21";
      this.label21.TabIndex = 1;
      this.label21.Text = "Pressure:";
      // 
      // stationPressureTextBox
      // 
      this.stationPressureTextBox.Location = new System.Drawing.Point(200, 49);
      this.stationPressureTextBox.Name = "stationPressureTextBox";
      this.stationPressureTextBox.Size = new System.Drawing.Size(120, 20);
      this.stationPressureTextBox.TabIndex = 2;
      // 
      // label28
      // 
      this.label28.AutoSize = true;
      this.label28.Location = new System.Drawing.Point(326, 52);
      this.label28.Name = "label28";
      this.label28.TabIndex = 3;
      this.label28.Text = "hPa";
      // 
      // label22
      // 
      this.label22.AutoSize = true;
      this.label22.Location = new System.Drawing.Point(10, 79);
      this.label22.Name = "label22";
      this.label22.TabIndex = 4;
      this.label22.Text = "Temperature:";
      // 
      // stationTemperatureTextBox
      // 
      this.stationTemperatureTextBox.Location = new System.Drawing.Point(200, 76);
      this.stationTemperatureTextBox.Name = "stationTemperatureTextBox";
      this.stationTemperatureTextBox.Size = new System.Drawing.Size(120, 20);
      this.stationTemperatureTextBox.TabIndex = 5;
      // 
      // label29
      // 
      this.label29.AutoSize = true;
      this.label29.Location = new System.Drawing.Point(326, 79);
      this.label29.Name = "label29";
      this.label29.TabIndex = 6;
      this.label29.Text = "deg C";
      // 
      // label23
      // 
      this.label23.AutoSize = true;
      this.label23.Location = new System.Drawing.Point(10, 106);
      this.label23.Name = "label23";
      this.label23.TabIndex = 7;
      this.label23.Text = "Humidity:";
      // 
      // stationHumidityTextBox
      // 
      this.stationHumidityTextBox.Location = new System.Drawing.Point(200, 103);
      this.stationHumidityTextBox.Name = "stationHumidityTextBox";
      this.stationHumidityTextBox.Size = new System.Drawing.Size(120, 20);
      this.stationHumidityTextBox.TabIndex = 8;
      // 
      // label30
      // 
      this.label30.AutoSize = true;
      this.label30.Location = new System.Drawing.Point(326, 106);
      this.label30.Name = "label30";
      this.label30.TabIndex = 9;
      this.label30.Text = "%RH";
      // 
      // label62
      // 
      this.label62.AutoSize = true;
      this.label62.Location = new System.Drawing.Point(10, 133);
      this.label62.Name = "label62";
      this.label62.TabIndex = 10;
      this.label62.Text = "Wind Speed:";
      // 
      // stationWindSpeedTextBox
      // 
      this.stationWindSpeedTextBox.Location = new System.Drawing.Point(200, 130);
      this.stationWindSpeedTextBox.Name = "stationWindSpeedTextBox";
      this.stationWindSpeedTextBox.Size = new System.Drawing.Size(120, 20);
      this.stationWindSpeedTextBox.TabIndex = 11;
      // 
      // label65
      // 
      this.label65.AutoSize = true;
      this.label65.Location = new System.Drawing.Point(326, 133);
      this.label65.Name = "label65";
      this.label65.TabIndex = 12;
      this.label65.Text = "m/s";
      // 
      // label63
      // 
      this.label63.AutoSize = true;
      this.label63.Location = new System.Drawing.Point(10, 160);
      this.label63.Name = "label63";
      this.label63.TabIndex = 13;
      this.label63.Text = "Wind Direction:";
      // 
      // stationWindDirTextBox
      // 
      this.stationWindDirTextBox.Location = new System.Drawing.Point(200, 157);
      this.stationWindDirTextBox.Name = "stationWindDirTextBox";
      this.stationWindDirTextBox.Size = new System.Drawing.Size(120, 20);
      this.stationWindDirTextBox.TabIndex = 14;
      // 
      // label64
      // 
      this.label64.AutoSize = true;
      this.label64.Location = new System.Drawing.Point(326, 160);
      this.label64.Name = "label64";
      this.label64.TabIndex = 15;
      this.label64.Text = "deg";
      // 
      // label61
      // 
      this.label61.AutoSize = true;
      this.label61.Location = new System.Drawing.Point(400, 160);
      this.label61.Name = "label61";
      this.label61.TabIndex = 16;
      this.label61.Text = "(wind speed and direction may be left empty)";
      // 
      // useFirstRadiosondePacketWarningTextBox
      // 
      this.useFirstRadiosondePacketWarningTextBox.ReadOnly = true;
      this.useFirstRadiosondePacketWarningTextBox.Visible = false;
      this.useFirstRadiosondePacketWarningTextBox.Location = new System.Drawing.Point(400, 49);
      this.useFirstRadiosondePacketWarningTextBox.Name = "useFirstRadiosondePacketWarningTextBox";
      this.useFirstRadiosondePacketWarningTextBox.Size = new System.Drawing.Size(330, 75);
      this.useFirstRadiosondePacketWarningTextBox.TabIndex = 17;
      this.useFirstRadiosondePacketWarningTextBox.Text = "Pressure, temperature and humidity will be taken from the first radiosonde packet received, so the radiosonde must be running at the station before the flight.";
      // 
      // groupBox12
      // 
      this.groupBox12.Controls.Add(this.label46);
      this.groupBox12.Controls.Add(this.stationLandingAltitudeTextBox);
      this.groupBox12.Controls.Add(this.label47);
      this.groupBox12.TabStop = false;
      this.groupBox12.Location = new System.Drawing.Point(6, 415);
      this.groupBox12.Name = "groupBox12";
      this.groupBox12.Size = new System.Drawing.Size(740, 55);
      this.groupBox12.TabIndex = 3;
      this.groupBox12.Text = "Landing";
      // 
      // label46
      // 
      this.label46.AutoSize = true;
      this.label46.Location = new System.Drawing.Point(10, 25);
      this.label46.Name = "label46";
      this.label46.TabIndex = 0;
      this.label46.Text = "Landing Site Altitude:";
      // 
      // stationLandingAltitudeTextBox
      // 
      this.stationLandingAltitudeTextBox.Location = new System.Drawing.Point(200, 22);
      this.stationLandingAltitudeTextBox.Name = "stationLandingAltitudeTextBox";
      this.stationLandingAltitudeTextBox.Size = new System.Drawing.Size(120, 20);
      this.stationLandingAltitudeTextBox.TabIndex = 1;
      this.stationLandingAltitudeTextBox.TextChanged += new System.EventHandler(this.TextBoxChangeRedWhenEmpty);
      // 
      // label47
      // 
      this.label47.AutoSize = true;
      this.label47.Location = new System.Drawing.Point(326, 25);
      this.label47.Name = "label47";
      this.label47.TabIndex = 2;
      this.label47.Text = "m";
      // 
      // balloonTabPage
      // 
      this.balloonTabPage.Controls.Add(this.defaultBalloonConfigurationComboBox);
      this.balloonTabPage.Controls.Add(this.groupBox9);
      this.balloonTabPage.Controls.Add(this.groupBox15);
      this.balloonTabPage.Controls.Add(this.label75);
      this.balloonTabPage.Controls.Add(this.notesAboutTheFlightRichTextBox);
      this.balloonTabPage.Padding = new System.Windows.Forms.Padding(3);
      this.balloonTabPage.UseVisualStyleBackColor = true;
      this.balloonTabPage.Name = "balloonTabPage";
      this.balloonTabPage.TabIndex = 2;
      this.balloonTabPage.Text = "Balloon";
      // 
      // defaultBalloonConfigurationComboBox (filled by SetupBalloonTab)
      // 
      this.defaultBalloonConfigurationComboBox.FormattingEnabled = true;
      this.defaultBalloonConfigurationComboBox.Location = new System.Drawing.Point(6, 8);
      this.defaultBalloonConfigurationComboBox.Name = "defaultBalloonConfigurationComboBox";
      this.defaultBalloonConfigurationComboBox.Size = new System.Drawing.Size(300, 21);
      this.defaultBalloonConfigurationComboBox.TabIndex = 0;
      this.defaultBalloonConfigurationComboBox.Text = "Load Default Balloon Config...";
      this.defaultBalloonConfigurationComboBox.SelectedIndexChanged += new System.EventHandler(this.defaultBalloonConfigurationComboBox_SelectedIndexChanged);
      this.defaultBalloonConfigurationComboBox.Leave += new System.EventHandler(this.defaultBalloonConfigurationComboBox_Leave);
      // 
      // groupBox9
      // 
      this.groupBox9.Controls.Add(this.label70);
      this.groupBox9.Controls.Add(this.balloonFillGasComboBox);
      this.groupBox9.Controls.Add(this.fillGasQuestionButton);
      this.groupBox9.Controls.Add(this.label72);
      this.groupBox9.Controls.Add(this.balloonTypeComboBox);
      this.groupBox9.Controls.Add(this.label69);
      this.groupBox9.Controls.Add(this.balloonWeightTextBox);
      this.groupBox9.Controls.Add(this.label73);
      this.groupBox9.Controls.Add(this.otherWeightWhileFillingTextBox);
      this.groupBox9.Controls.Add(this.balloonOtherWeightWhileFillingButton);
      this.groupBox9.Controls.Add(this.label68);
      this.groupBox9.Controls.Add(this.payloadWeightTextBox);
      this.groupBox9.Controls.Add(this.payloadWeightButton);
      this.groupBox9.Controls.Add(this.label48);
      this.groupBox9.Controls.Add(this.liftPercentageTextBox);
      this.groupBox9.Controls.Add(this.liftPercentageQuestionButton);
      this.groupBox9.Controls.Add(this.label67);
      this.groupBox9.Controls.Add(this.fillingPayoffWeightTextBox);
      this.groupBox9.Controls.Add(this.calculatePayoffWeightButton);
      this.groupBox9.Controls.Add(this.label66);
      this.groupBox9.Controls.Add(this.label71);
      this.groupBox9.Controls.Add(this.unwinderLengthComboBox);
      this.groupBox9.Controls.Add(this.unwinderUnitConversionLabel);
      this.groupBox9.Controls.Add(this.label74);
      this.groupBox9.Controls.Add(this.parachuteTypeComboBox);
      this.groupBox9.TabStop = false;
      this.groupBox9.Location = new System.Drawing.Point(6, 36);
      this.groupBox9.Name = "groupBox9";
      this.groupBox9.Size = new System.Drawing.Size(740, 300);
      this.groupBox9.TabIndex = 1;
      this.groupBox9.Text = "Balloon and Payload";
      // 
      // label70
      // 
      this.label70.AutoSize = true;
      this.label70.Location = new System.Drawing.Point(10, 25);
      this.label70.Name = "label70";
      this.label70.TabIndex = 0;
      this.label70.Text = "Fill Gas:";
      // 
      // balloonFillGasComboBox
      // 
      this.balloonFillGasComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.balloonFillGasComboBox.FormattingEnabled = true;
      this.balloonFillGasComboBox.Items.AddRange(new object[] {
        "Helium",
        "Hydrogen"});
      this.balloonFillGasComboBox.Location = new System.Drawing.Point(200, 22);
      this.balloonFillGasComboBox.Name = "balloonFillGasComboBox";
      this.balloonFillGasComboBox.Size = new System.Drawing.Size(150, 21);
      this.balloonFillGasComboBox.TabIndex = 1;
      // 
      // fillGasQuestionButton
      // 
      this.fillGasQuestionButton.UseVisualStyleBackColor = true;
      this.fillGasQuestionButton.Location = new System.Drawing.Point(356, 21);
      this.fillGasQuestionButton.Name = "fillGasQuestionButton";
      this.fillGasQuestionButton.Size = new System.Drawing.Size(23, 23);
      this.fillGasQuestionButton.TabIndex = 2;
      this.fillGasQuestionButton.Text = "?";
      this.fillGasQuestionButton.Click += new System.EventHandler(this.fillGasQuestionButton_Click);
      // 
      // label72
      // 
      this.label72.AutoSize = true;
      this.label72.Location = new System.Drawing.Point(10, 52);
      this.label72.Name = "label72";
      this.label72.TabIndex = 3;
      this.label72.Text = "Balloon Type:";
      // 
      // balloonTypeComboBox (filled by SetupBalloonTab)
      // 
      this.balloonTypeComboBox.FormattingEnabled = true;
      this.balloonTypeComboBox.Location = new System.Drawing.Point(200, 49);
      this.balloonTypeComboBox.Name = "balloonTypeComboBox";
      this.balloonTypeComboBox.Size = new System.Drawing.Size(150, 21);
      this.balloonTypeComboBox.TabIndex = 4;
      this.balloonTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.balloonTypeComboBox_SelectedIndexChanged);
      // 
      // label69
      // 
      this.label69.AutoSize = true;
      this.label69.Location = new System.Drawing.Point(10, 79);
      this.label69.Name = "label69";
      this.label69.TabIndex = 5;
      this.label69.Text = "Balloon Weight (g):";
      // 
      // balloonWeightTextBox
      // 
      this.balloonWeightTextBox.Location = new System.Drawing.Point(200, 76);
      this.balloonWeightTextBox.Name = "balloonWeightTextBox";
      this.balloonWeightTextBox.Size = new System.Drawing.Size(100, 20);
      this.balloonWeightTextBox.TabIndex = 6;
      // 
      // label73
      // 
      this.label73.AutoSize = true;
      this.label73.Location = new System.Drawing.Point(10, 106);
      this.label73.Name = "label73";
      this.label73.TabIndex = 7;
      this.label73.Text = "Other Weight While Filling (g):";
      // 
      // otherWeightWhileFillingTextBox
      // 
      this.otherWeightWhileFillingTextBox.Location = new System.Drawing.Point(200, 103);
      this.otherWeightWhileFillingTextBox.Name = "otherWeightWhileFillingTextBox";
      this.otherWeightWhileFillingTextBox.Size = new System.Drawing.Size(100, 20);
      this.otherWeightWhileFillingTextBox.TabIndex = 8;
      // 
      // balloonOtherWeightWhileFillingButton
      // 
      this.balloonOtherWeightWhileFillingButton.UseVisualStyleBackColor = true;
      this.balloonOtherWeightWhileFillingButton.Location = new System.Drawing.Point(306, 102);
      this.balloonOtherWeightWhileFillingButton.Name = "balloonOtherWeightWhileFillingButton";
      this.balloonOtherWeightWhileFillingButton.Size = new System.Drawing.Size(75, 23);
      this.balloonOtherWeightWhileFillingButton.TabIndex = 9;
      this.balloonOtherWeightWhileFillingButton.Text = "Select...";
      this.balloonOtherWeightWhileFillingButton.Click += new System.EventHandler(this.balloonOtherWeightWhileFillingButton_Click);
      // 
      // label68
      // 
      this.label68.AutoSize = true;
      this.label68.Location = new System.Drawing.Point(10, 133);
      this.label68.Name = "label68";
      this.label68.TabIndex = 10;
      this.label68.Text = "Payload Weight (g):";
      // 
      // payloadWeightTextBox
      // 
      this.payloadWeightTextBox.Location = new System.Drawing.Point(200, 130);
      this.payloadWeightTextBox.Name = "payloadWeightTextBox";
      this.payloadWeightTextBox.Size = new System.Drawing.Size(100, 20);
      this.payloadWeightTextBox.TabIndex = 11;
      // 
      // payloadWeightButton
      // 
      this.payloadWeightButton.UseVisualStyleBackColor = true;
      this.payloadWeightButton.Location = new System.Drawing.Point(306, 129);
      this.payloadWeightButton.Name = "payloadWeightButton";
      this.payloadWeightButton.Size = new System.Drawing.Size(75, 23);
      this.payloadWeightButton.TabIndex = 12;
      this.payloadWeightButton.Text = "Select...";
      this.payloadWeightButton.Click += new System.EventHandler(this.payloadWeightButton_Click);
      // 
      // label48
      // 
      this.label48.AutoSize = true;
      this.label48.Location = new System.Drawing.Point(10, 160);
      this.label48.Name = "label48";
      this.label48.TabIndex = 13;
      this.label48.Text = "Lift Percentage (%):";
      // 
      // liftPercentageTextBox
      // 
      this.liftPercentageTextBox.Location = new System.Drawing.Point(200, 157);
      this.liftPercentageTextBox.Name = "liftPercentageTextBox";
      this.liftPercentageTextBox.Size = new System.Drawing.Size(100, 20);
      this.liftPercentageTextBox.TabIndex = 14;
      // 
      // liftPercentageQuestionButton
      // 
      this.liftPercentageQuestionButton.UseVisualStyleBackColor = true;
      this.liftPercentageQuestionButton.Location = new System.Drawing.Point(306, 156);
      this.liftPercentageQuestionButton.Name = "liftPercentageQuestionButton";
      this.liftPercentageQuestionButton.Size = new System.Drawing.Size(23, 23);
      this.liftPercentageQuestionButton.TabIndex = 15;
      this.liftPercentageQuestionButton.Text = "?";
      this.liftPercentageQuestionButton.Click += new System.EventHandler(this.liftPercentageQuestionButton_Click);
      // 
      // label67
      // 
      this.label67.AutoSize = true;
      this.label67.Location = new System.Drawing.Point(10, 187);
      this.label67.Name = "label67";
      this.label67.TabIndex = 16;
      this.label67.Text = "Filling Payoff Weight (g):";
      // 
      // fillingPayoffWeightTextBox
      // 
      this.fillingPayoffWeightTextBox.Location = new System.Drawing.Point(200, 184);
      this.fillingPayoffWeightTextBox.Name = "fillingPayoffWeightTextBox";
      this.fillingPayoffWeightTextBox.Size = new System.Drawing.Size(100, 20);
      this.fillingPayoffWeightTextBox.TabIndex = 17;
      // 
      // calculatePayoffWeightButton
      // 
      this.calculatePayoffWeightButton.UseVisualStyleBackColor = true;
      this.calculatePayoffWeightButton.Location = new System.Drawing.Point(306, 183);
      this.calculatePayoffWeightButton.Name = "calculatePayoffWeightButton";
      this.calculatePayoffWeightButton.Size = new System.Drawing.Size(75, 23);
      this.calculatePayoffWeightButton.TabIndex = 18;
      this.calculatePayoffWeightButton.Text = "Calculate";
      this.calculatePayoffWeightButton.Click += new System.EventHandler(this.calculatePayoffWeightButton_Click);
      // 
      // label66
      // 
      this.label66.AutoSize = true;
      this.label66.Location = new System.Drawing.Point(10, 214);
      this.label66.Name = "label66";
      this.label66.TabIndex = 19;
      this.label66.Text = "(Calculate uses the pressure, temperature, humidity, latitude and altitude of the Station tab)";
      // 
      // label71
      // 
      this.label71.AutoSize = true;
      this.label71.Location = new System.Drawing.Point(10, 241);
      this.label71.Name = "label71";
      this.label71.TabIndex = 20;
      this.label71.Text = "Unwinder Length (m):";
      // 
      // unwinderLengthComboBox
      // 
      this.unwinderLengthComboBox.FormattingEnabled = true;
      this.unwinderLengthComboBox.Items.AddRange(new object[] {
        "10",
        "20",
        "30",
        "40",
        "50"});
      this.unwinderLengthComboBox.Location = new System.Drawing.Point(200, 238);
      this.unwinderLengthComboBox.Name = "unwinderLengthComboBox";
      this.unwinderLengthComboBox.Size = new System.Drawing.Size(100, 21);
      this.unwinderLengthComboBox.TabIndex = 21;
      this.unwinderLengthComboBox.SelectedIndexChanged += new System.EventHandler(this.unwinderLengthComboBox_SelectedIndexChanged);
      this.unwinderLengthComboBox.TextChanged += new System.EventHandler(this.unwinderLengthComboBox_TextChanged);
      // 
      // unwinderUnitConversionLabel
      // 
      this.unwinderUnitConversionLabel.AutoSize = true;
      this.unwinderUnitConversionLabel.Location = new System.Drawing.Point(306, 241);
      this.unwinderUnitConversionLabel.Name = "unwinderUnitConversionLabel";
      this.unwinderUnitConversionLabel.TabIndex = 22;
      this.unwinderUnitConversionLabel.Text = "";
      // 
      // label74
      // 
      this.label74.AutoSize = true;
      this.label74.Location = new System.Drawing.Point(10, 268);
      this.label74.Name = "label74";
      this.label74.TabIndex = 23;
      this.label74.Text = "Parachute Type:";
      // 
      // parachuteTypeComboBox (filled by SetupBalloonTab)
      // 
      this.parachuteTypeComboBox.FormattingEnabled = true;
      this.parachuteTypeComboBox.Location = new System.Drawing.Point(200, 265);
      this.parachuteTypeComboBox.Name = "parachuteTypeComboBox";
      this.parachuteTypeComboBox.Size = new System.Drawing.Size(250, 21);
      this.parachuteTypeComboBox.TabIndex = 24;
      // 
      // groupBox15
      // 
      this.groupBox15.Controls.Add(this.label78);
      this.groupBox15.Controls.Add(this.riseRatesForPredictionComboBox);
      this.groupBox15.Controls.Add(this.label79);
      this.groupBox15.Controls.Add(this.balloonCeilingForPredictionTextBox);
      this.groupBox15.Controls.Add(this.label80);
      this.groupBox15.TabStop = false;
      this.groupBox15.Location = new System.Drawing.Point(6, 342);
      this.groupBox15.Name = "groupBox15";
      this.groupBox15.Size = new System.Drawing.Size(740, 80);
      this.groupBox15.TabIndex = 2;
      this.groupBox15.Text = "Landing Prediction";
      // 
      // label78
      // 
      this.label78.AutoSize = true;
      this.label78.Location = new System.Drawing.Point(10, 25);
      this.label78.Name = "label78";
      this.label78.TabIndex = 0;
      this.label78.Text = "Rise Rates for Prediction:";
      // 
      // riseRatesForPredictionComboBox (names of rise-rate sets in riseRateDefaults.xml)
      // 
      this.riseRatesForPredictionComboBox.FormattingEnabled = true;
      this.riseRatesForPredictionComboBox.Items.AddRange(new object[] {
        "Bursting Balloon, Fast",
        "Valved Balloon"});
      this.riseRatesForPredictionComboBox.Location = new System.Drawing.Point(200, 22);
      this.riseRatesForPredictionComboBox.Name = "riseRatesForPredictionComboBox";
      this.riseRatesForPredictionComboBox.Size = new System.Drawing.Size(200, 21);
      this.riseRatesForPredictionComboBox.TabIndex = 1;
      this.riseRatesForPredictionComboBox.SelectedIndexChanged += new System.EventHandler(this.riseRatesForPredictionComboBox_SelectedIndexChanged);
      // 
      // label79
      // 
      this.label79.AutoSize = true;
      this.label79.Location = new System.Drawing.Point(10, 52);
      this.label79.Name = "label79";
      this.label79.TabIndex = 2;
      this.label79.Text = "Balloon Ceiling for Prediction:";
      // 
      // balloonCeilingForPredictionTextBox
      // 
      this.balloonCeilingForPredictionTextBox.Location = new System.Drawing.Point(200, 49);
      this.balloonCeilingForPredictionTextBox.Name = "balloonCeilingForPredictionTextBox";
      this.balloonCeilingForPredictionTextBox.Size = new System.Drawing.Size(100, 20);
      this.balloonCeilingForPredictionTextBox.TabIndex = 3;
      this.balloonCeilingForPredictionTextBox.TextChanged += new System.EventHandler(this.TextBoxChangeRedWhenEmpty);
      // 
      // label80
      // 
      this.label80.AutoSize = true;
      this.label80.Location = new System.Drawing.Point(306, 52);
      this.label80.Name = "label80";
      this.label80.TabIndex = 4;
      this.label80.Text = "m";
      // 
      // label75
      // 
      this.label75.AutoSize = true;
      this.label75.Location = new System.Drawing.Point(6, 428);
      this.label75.Name = "label75";
      this.label75.TabIndex = 3;
      this.label75.Text = "Notes About the Flight:";
      // 
      // notesAboutTheFlightRichTextBox
      // 
      this.notesAboutTheFlightRichTextBox.Location = new System.Drawing.Point(6, 446);
      this.notesAboutTheFlightRichTextBox.Name = "notesAboutTheFlightRichTextBox";
      this.notesAboutTheFlightRichTextBox.Size = new System.Drawing.Size(740, 60);
      this.notesAboutTheFlightRichTextBox.TabIndex = 4;
      // 
      // ozoneTabPage
      // 
      this.ozoneTabPage.Controls.Add(this.panel1);
      this.ozoneTabPage.Controls.Add(this.groupBox4);
      this.ozoneTabPage.Controls.Add(this.groupBox10);
      this.ozoneTabPage.Controls.Add(this.groupBox5);
      this.ozoneTabPage.Controls.Add(this.groupBox11);
      this.ozoneTabPage.Padding = new System.Windows.Forms.Padding(3);
      this.ozoneTabPage.UseVisualStyleBackColor = true;
      this.ozoneTabPage.Name = "ozoneTabPage";
      this.ozoneTabPage.TabIndex = 3;
      this.ozoneTabPage.Text = "Ozone";
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.ozonesondeAttachecCheckBox);
      this.panel1.Location = new System.Drawing.Point(6, 6);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(740, 28);
      this.panel1.TabIndex = 0;
      // 
      // ozonesondeAttachecCheckBox
      // 
      this.ozonesondeAttachecCheckBox.AutoSize = true;
      this.ozonesondeAttachecCheckBox.UseVisualStyleBackColor = true;
      this.ozonesondeAttachecCheckBox.Location = new System.Drawing.Point(4, 6);
      this.ozonesondeAttachecCheckBox.Name = "ozonesondeAttachecCheckBox";
      this.ozonesondeAttachecCheckBox.TabIndex = 0;
      this.ozonesondeAttachecCheckBox.Text = "Ozonesonde Attached";
      this.ozonesondeAttachecCheckBox.CheckedChanged += new System.EventHandler(this.ozonesondeAttachecCheckBox_CheckedChanged);
      // 
      // groupBox4
      // 
      this.groupBox4.Controls.Add(this.label10);
      this.groupBox4.Controls.Add(this.ozoneSeriaNumberTextBox);
      this.groupBox4.Controls.Add(this.label11);
      this.groupBox4.Controls.Add(this.ozoneCellBackgroundTextBox);
      this.groupBox4.Controls.Add(this.label31);
      this.groupBox4.Controls.Add(this.label12);
      this.groupBox4.Controls.Add(this.ozonePumpFlowrateTextBox);
      this.groupBox4.Controls.Add(this.label32);
      this.groupBox4.Controls.Add(this.label13);
      this.groupBox4.Controls.Add(this.ozoneRHFlowrateCorrectionTextBox);
      this.groupBox4.Controls.Add(this.label33);
      this.groupBox4.TabStop = false;
      this.groupBox4.Location = new System.Drawing.Point(6, 40);
      this.groupBox4.Name = "groupBox4";
      this.groupBox4.Size = new System.Drawing.Size(365, 190);
      this.groupBox4.TabIndex = 1;
      this.groupBox4.Text = "Ozonesonde";
      // 
      // label10
      // 
      this.label10.AutoSize = true;
      this.label10.Location = new System.Drawing.Point(10, 25);
      this.label10.Name = "label10";
      this.label10.TabIndex = 0;
      this.label10.Text = "Serial Number:";
      // 
      // ozoneSeriaNumberTextBox
      // 
      this.ozoneSeriaNumberTextBox.Location = new System.Drawing.Point(170, 22);
      this.ozoneSeriaNumberTextBox.Name = "ozoneSeriaNumberTextBox";
      this.ozoneSeriaNumberTextBox.Size = new System.Drawing.Size(100, 20);
      this.ozoneSeriaNumberTextBox.TabIndex = 1;
      // 
      // label11
      // 
      this.label11.AutoSize = true;
      this.label11.Location = new System.Drawing.Point(10, 52);
      this.label11.Name = "label11";
      this.label11.TabIndex = 2;
      this.label11.Text = "Cell Background:";
      // 
      // ozoneCellBackgroundTextBox
      // 
      this.ozoneCellBackgroundTextBox.Location = new System.Drawing.Point(170, 49);
      this.ozoneCellBackgroundTextBox.Name = "ozoneCellBackgroundTextBox";
      this.ozoneCellBackgroundTextBox.Size = new System.Drawing.Size(100, 20);
      this.ozoneCellBackgroundTextBox.TabIndex = 3;
      // 
      // label31
      // 
      this.label31.AutoSize = true;
      this.label31.Location = new System.Drawing.Point(276, 52);
      this.label31.Name = "label31";
      this.label31.TabIndex = 4;
      this.label31.Text = "uA";
      // 
      // label12
      // 
      this.label12.AutoSize = true;
      this.label12.Location = new System.Drawing.Point(10, 79);
      this.label12.Name = "label12";
      this.label12.TabIndex = 5;
      this.label12.Text = "Pump Flowrate:";
      // 
      // ozonePumpFlowrateTextBox
      // 
      this.ozonePumpFlowrateTextBox.Location = new System.Drawing.Point(170, 76);
      this.ozonePumpFlowrateTextBox.Name = "ozonePumpFlowrateTextBox";
      this.ozonePumpFlowrateTextBox.Size = new System.Drawing.Size(100, 20);
      this.ozonePumpFlowrateTextBox.TabIndex = 6;
      // 
      // label32
      // 
      this.label32.AutoSize = true;
      this.label32.Location = new System.Drawing.Point(276, 79);
      this.label32.Name = "label32";
      this.label32.TabIndex = 7;
      this.label32.Text = "s/100 ml";
      // 
      // label13
      // 
      this.label13.AutoSize = true;
      this.label13.Location = new System.Drawing.Point(10, 106);
      this.label13.Name = "label13";
      this.label13.TabIndex = 8;
      this.label13.Text = "RH Flowrate Correction:";
      // 
      // ozoneRHFlowrateCorrectionTextBox
      // 
      this.ozoneRHFlowrateCorrectionTextBox.Location = new System.Drawing.Point(170, 103);
      this.ozoneRHFlowrateCorrectionTextBox.Name = "ozoneRHFlowrateCorrectionTextBox";
      this.ozoneRHFlowrateCorrectionTextBox.Size = new System.Drawing.Size(100, 20);
      this.ozoneRHFlowrateCorrectionTextBox.TabIndex = 9;
      // 
      // label33
      // 
      this.label33.AutoSize = true;
      this.label33.Location = new System.Drawing.Point(276, 106);
      this.label33.Name = "label33";
      this.label33.TabIndex = 10;
      this.label33.Text = "%";
      // 
      // groupBox10
      // 
      this.groupBox10.Controls.Add(this.label41);
      this.groupBox10.Controls.Add(this.ozoneLabTemperatureTextBox);
      this.groupBox10.Controls.Add(this.label44);
      this.groupBox10.Controls.Add(this.ozoneLabHumidityTextBox);
      this.groupBox10.Controls.Add(this.label59);
      this.groupBox10.Controls.Add(this.labPressureDuringFlowrateMeasTextBox);
      this.groupBox10.Controls.Add(this.label43);
      this.groupBox10.Controls.Add(this.pumpTempDuringFlowrateMeasTextBox);
      this.groupBox10.Controls.Add(this.label42);
      this.groupBox10.Controls.Add(this.samplingHumidityDuringFlowrateMeasTextBox);
      this.groupBox10.Controls.Add(this.calculateFlowrateButton);
      this.groupBox10.TabStop = false;
      this.groupBox10.Location = new System.Drawing.Point(377, 40);
      this.groupBox10.Name = "groupBox10";
      this.groupBox10.Size = new System.Drawing.Size(369, 190);
      this.groupBox10.TabIndex = 2;
      this.groupBox10.Text = "Conditions During Flowrate Measurement";
      // 
      // label41
      // 
      this.label41.AutoSize = true;
      this.label41.Location = new System.Drawing.Point(10, 25);
      this.label41.Name = "label41";
      this.label41.TabIndex = 0;
      this.label41.Text = "Lab Temperature (deg C):";
      // 
      // ozoneLabTemperatureTextBox
      // 
      this.ozoneLabTemperatureTextBox.Location = new System.Drawing.Point(220, 22);
      this.ozoneLabTemperatureTextBox.Name = "ozoneLabTemperatureTextBox";
      this.ozoneLabTemperatureTextBox.Size = new System.Drawing.Size(80, 20);
      this.ozoneLabTemperatureTextBox.TabIndex = 1;
      // 
      // label44
      // 
      this.label44.AutoSize = true;
      this.label44.Location = new System.Drawing.Point(10, 52);
      this.label44.Name = "label44";
      this.label44.TabIndex = 2;
      this.label44.Text = "Lab Humidity (%RH):";
      // 
      // ozoneLabHumidityTextBox
      // 
      this.ozoneLabHumidityTextBox.Location = new System.Drawing.Point(220, 49);
      this.ozoneLabHumidityTextBox.Name = "ozoneLabHumidityTextBox";
      this.ozoneLabHumidityTextBox.Size = new System.Drawing.Size(80, 20);
      this.ozoneLabHumidityTextBox.TabIndex = 3;
      // 
      // label59
      // 
      this.label59.AutoSize = true;
      this.label59.Location = new System.Drawing.Point(10, 79);
      this.label59.Name = "label59";
      this.label59.TabIndex = 4;
      this.label59.Text = "Lab Pressure (hPa):";
      // 
      // labPressureDuringFlowrateMeasTextBox
      // 
      this.labPressureDuringFlowrateMeasTextBox.Location = new System.Drawing.Point(220, 76);
      this.labPressureDuringFlowrateMeasTextBox.Name = "labPressureDuringFlowrateMeasTextBox";
      this.labPressureDuringFlowrateMeasTextBox.Size = new System.Drawing.Size(80, 20);
      this.labPressureDuringFlowrateMeasTextBox.TabIndex = 5;
      // 
      // label43
      // 
      this.label43.AutoSize = true;
      this.label43.Location = new System.Drawing.Point(10, 106);
      this.label43.Name = "label43";
      this.label43.TabIndex = 6;
      this.label43.Text = "Pump Temperature (deg C):";
      // 
      // pumpTempDuringFlowrateMeasTextBox
      // 
      this.pumpTempDuringFlowrateMeasTextBox.Location = new System.Drawing.Point(220, 103);
      this.pumpTempDuringFlowrateMeasTextBox.Name = "pumpTempDuringFlowrateMeasTextBox";
      this.pumpTempDuringFlowrateMeasTextBox.Size = new System.Drawing.Size(80, 20);
      this.pumpTempDuringFlowrateMeasTextBox.TabIndex = 7;
      // 
      // label42
      // 
      this.label42.AutoSize = true;
      this.label42.Location = new System.Drawing.Point(10, 133);
      this.label42.Name = "label42";
      this.label42.TabIndex = 8;
      this.label42.Text = "Sampling Humidity (%RH):";
      // 
      // samplingHumidityDuringFlowrateMeasTextBox
      // 
      this.samplingHumidityDuringFlowrateMeasTextBox.Location = new System.Drawing.Point(220, 130);
      this.samplingHumidityDuringFlowrateMeasTextBox.Name = "samplingHumidityDuringFlowrateMeasTextBox";
      this.samplingHumidityDuringFlowrateMeasTextBox.Size = new System.Drawing.Size(80, 20);
      this.samplingHumidityDuringFlowrateMeasTextBox.TabIndex = 9;
      // 
      // calculateFlowrateButton
      // 
      this.calculateFlowrateButton.UseVisualStyleBackColor = true;
      this.calculateFlowrateButton.Location = new System.Drawing.Point(10, 158);
      this.calculateFlowrateButton.Name = "calculateFlowrateButton";
      this.calculateFlowrateButton.Size = new System.Drawing.Size(290, 23);
      this.calculateFlowrateButton.TabIndex = 10;
      this.calculateFlowrateButton.Text = "Calculate RH Flowrate Correction";
      this.calculateFlowrateButton.Click += new System.EventHandler(this.calculateFlowrateButton_Click);
      // 
      // groupBox5
      // 
      this.groupBox5.Controls.Add(this.pumpEfficiencyCorrectionComboBox);
      this.groupBox5.Controls.Add(this.label49);
      this.groupBox5.Controls.Add(this.pumpEfficiencyCorrectionRichTextBox);
      this.groupBox5.TabStop = false;
      this.groupBox5.Location = new System.Drawing.Point(6, 236);
      this.groupBox5.Name = "groupBox5";
      this.groupBox5.Size = new System.Drawing.Size(740, 120);
      this.groupBox5.TabIndex = 3;
      this.groupBox5.Text = "Pump Efficiency Correction";
      // 
      // pumpEfficiencyCorrectionComboBox (filled from ProgramSettings.PumpEffCorrectionList)
      // 
      this.pumpEfficiencyCorrectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.pumpEfficiencyCorrectionComboBox.FormattingEnabled = true;
      this.pumpEfficiencyCorrectionComboBox.Location = new System.Drawing.Point(10, 22);
      this.pumpEfficiencyCorrectionComboBox.Name = "pumpEfficiencyCorrectionComboBox";
      this.pumpEfficiencyCorrectionComboBox.Size = new System.Drawing.Size(300, 21);
      this.pumpEfficiencyCorrectionComboBox.TabIndex = 0;
      this.pumpEfficiencyCorrectionComboBox.SelectedIndexChanged += new System.EventHandler(this.pumpEfficiencyCorrectionComboBox_SelectedIndexChanged);
      // 
      // label49
      // 
      this.label49.AutoSize = true;
      this.label49.Location = new System.Drawing.Point(320, 25);
      this.label49.Name = "label49";
      this.label49.TabIndex = 1;
      this.label49.Text = "Description:";
      // 
      // pumpEfficiencyCorrectionRichTextBox
      // 
      this.pumpEfficiencyCorrectionRichTextBox.ReadOnly = true;
      this.pumpEfficiencyCorrectionRichTextBox.Location = new System.Drawing.Point(400, 19);
      this.pumpEfficiencyCorrectionRichTextBox.Name = "pumpEfficiencyCorrectionRichTextBox";
      this.pumpEfficiencyCorrectionRichTextBox.Size = new System.Drawing.Size(330, 90);
      this.pumpEfficiencyCorrectionRichTextBox.TabIndex = 2;
      // 
      // groupBox11
      // 
      this.groupBox11.Controls.Add(this.ozoneSolutionComboBox);
      this.groupBox11.Controls.Add(this.label45);
      this.groupBox11.Controls.Add(this.ozoneSolutionTextBox);
      this.groupBox11.Controls.Add(this.label60);
      this.groupBox11.Controls.Add(this.ozoneSolutionVolumeTextBox);
      this.groupBox11.TabStop = false;
      this.groupBox11.Location = new System.Drawing.Point(6, 362);
      this.groupBox11.Name = "groupBox11";
      this.groupBox11.Size = new System.Drawing.Size(740, 110);
      this.groupBox11.TabIndex = 4;
      this.groupBox11.Text = "Cathode Solution";
      // 
      // ozoneSolutionComboBox (filled by LoadXMLOzonesondeSolutionDefaults: starts empty so item i is solution i)
      // 
      this.ozoneSolutionComboBox.FormattingEnabled = true;
      this.ozoneSolutionComboBox.Location = new System.Drawing.Point(10, 22);
      this.ozoneSolutionComboBox.Name = "ozoneSolutionComboBox";
      this.ozoneSolutionComboBox.Size = new System.Drawing.Size(300, 21);
      this.ozoneSolutionComboBox.TabIndex = 0;
      this.ozoneSolutionComboBox.Text = "Load Default Solution...";
      this.ozoneSolutionComboBox.SelectedIndexChanged += new System.EventHandler(this.ozoneSolutionComboBox_SelectedIndexChanged);
      this.ozoneSolutionComboBox.Leave += new System.EventHandler(this.ozoneSolutionComboBox_Leave);
      // 
      // label45
      // 
      this.label45.AutoSize = true;
      this.label45.Location = new System.Drawing.Point(10, 52);
      this.label45.Name = "label45";
      this.label45.TabIndex = 1;
      this.label45.Text = "Solution:";
      // 
      // ozoneSolutionTextBox
      // 
      this.ozoneSolutionTextBox.Location = new System.Drawing.Point(170, 49);
      this.ozoneSolutionTextBox.Name = "ozoneSolutionTextBox";
      this.ozoneSolutionTextBox.Size = new System.Drawing.Size(400, 20);
      this.ozoneSolutionTextBox.TabIndex = 2;
      // 
      // label60
      // 
      this.label60.AutoSize = true;
      this.label60.Location = new System.Drawing.Point(10, 79);
      this.label60.Name = "label60";
      this.label60.TabIndex = 3;
      this.label60.Text = "Solution Volume (ml):";
      // 
      // ozoneSolutionVolumeTextBox
      // 
      this.ozoneSolutionVolumeTextBox.Location = new System.Drawing.Point(170, 76);
      this.ozoneSolutionVolumeTextBox.Name = "ozoneSolutionVolumeTextBox";
      this.ozoneSolutionVolumeTextBox.Size = new System.Drawing.Size(80, 20);
      this.ozoneSolutionVolumeTextBox.TabIndex = 4;
      // 
      // ozoneMetaTabPage
      // 
      this.ozoneMetaTabPage.Controls.Add(this.gruanOzoneGroupBox);
      this.ozoneMetaTabPage.Padding = new System.Windows.Forms.Padding(3);
      this.ozoneMetaTabPage.UseVisualStyleBackColor = true;
      this.ozoneMetaTabPage.Name = "ozoneMetaTabPage";
      this.ozoneMetaTabPage.TabIndex = 4;
      this.ozoneMetaTabPage.Text = "Ozone Preparation";
      // 
      // gruanOzoneGroupBox
      // 
      this.gruanOzoneGroupBox.Controls.Add(this.label57);
      this.gruanOzoneGroupBox.Controls.Add(this.label4);
      this.gruanOzoneGroupBox.Controls.Add(this.sondeInitialPreparationDateTimePicker);
      this.gruanOzoneGroupBox.Controls.Add(this.label39);
      this.gruanOzoneGroupBox.Controls.Add(this.eccPumpCurrentFromTestUnitTextBox);
      this.gruanOzoneGroupBox.Controls.Add(this.label40);
      this.gruanOzoneGroupBox.Controls.Add(this.label50);
      this.gruanOzoneGroupBox.Controls.Add(this.eccPumpPressureFromLabelTextBox);
      this.gruanOzoneGroupBox.Controls.Add(this.label51);
      this.gruanOzoneGroupBox.Controls.Add(this.label52);
      this.gruanOzoneGroupBox.Controls.Add(this.eccPumpVacuumFromLabelTextBox);
      this.gruanOzoneGroupBox.Controls.Add(this.label53);
      this.gruanOzoneGroupBox.Controls.Add(this.label36);
      this.gruanOzoneGroupBox.Controls.Add(this.backgroundCurrentBeforeExposureToO3TextBox);
      this.gruanOzoneGroupBox.Controls.Add(this.label38);
      this.gruanOzoneGroupBox.Controls.Add(this.label35);
      this.gruanOzoneGroupBox.Controls.Add(this.timeToDropFrom4To1p5uATextBox);
      this.gruanOzoneGroupBox.Controls.Add(this.label5);
      this.gruanOzoneGroupBox.Controls.Add(this.label54);
      this.gruanOzoneGroupBox.Controls.Add(this.backgroundCurrent10MinutesAfterO3ExposureTextBox);
      this.gruanOzoneGroupBox.Controls.Add(this.label55);
      this.gruanOzoneGroupBox.Controls.Add(this.label56);
      this.gruanOzoneGroupBox.Controls.Add(this.cathodeSolutionNumberOrDateTextBox);
      this.gruanOzoneGroupBox.Controls.Add(this.label76);
      this.gruanOzoneGroupBox.Controls.Add(this.adSystemComboBox);
      this.gruanOzoneGroupBox.TabStop = false;
      this.gruanOzoneGroupBox.Location = new System.Drawing.Point(6, 6);
      this.gruanOzoneGroupBox.Name = "gruanOzoneGroupBox";
      this.gruanOzoneGroupBox.Size = new System.Drawing.Size(740, 300);
      this.gruanOzoneGroupBox.TabIndex = 0;
      this.gruanOzoneGroupBox.Text = "Ozonesonde Preparation Record";
      // 
      // label57
      // 
      this.label57.AutoSize = true;
      this.label57.Location = new System.Drawing.Point(10, 23);
      this.label57.Name = "label57";
      this.label57.TabIndex = 0;
      this.label57.Text = "These values are written to the flight's metadata.";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(10, 49);
      this.label4.Name = "label4";
      this.label4.TabIndex = 1;
      this.label4.Text = "Sonde Initial Preparation Date:";
      // 
      // sondeInitialPreparationDateTimePicker
      // 
      this.sondeInitialPreparationDateTimePicker.Location = new System.Drawing.Point(290, 46);
      this.sondeInitialPreparationDateTimePicker.Name = "sondeInitialPreparationDateTimePicker";
      this.sondeInitialPreparationDateTimePicker.Size = new System.Drawing.Size(200, 20);
      this.sondeInitialPreparationDateTimePicker.TabIndex = 2;
      // 
      // label39
      // 
      this.label39.AutoSize = true;
      this.label39.Location = new System.Drawing.Point(10, 76);
      this.label39.Name = "label39";
      this.label39.TabIndex = 3;
      this.label39.Text = "Pump Current from Test Unit:";
      // 
      // eccPumpCurrentFromTestUnitTextBox
      // 
      this.eccPumpCurrentFromTestUnitTextBox.Location = new System.Drawing.Point(290, 73);
      this.eccPumpCurrentFromTestUnitTextBox.Name = "eccPumpCurrentFromTestUnitTextBox";
      this.eccPumpCurrentFromTestUnitTextBox.Size = new System.Drawing.Size(100, 20);
      this.eccPumpCurrentFromTestUnitTextBox.TabIndex = 4;
      // 
      // label40
      // 
      this.label40.AutoSize = true;
      this.label40.Location = new System.Drawing.Point(396, 76);
      this.label40.Name = "label40";
      this.label40.TabIndex = 5;
      this.label40.Text = "mA";
      // 
      // label50
      // 
      this.label50.AutoSize = true;
      this.label50.Location = new System.Drawing.Point(10, 103);
      this.label50.Name = "label50";
      this.label50.TabIndex = 6;
      this.label50.Text = "Pump Pressure from Label:";
      // 
      // eccPumpPressureFromLabelTextBox
      // 
      this.eccPumpPressureFromLabelTextBox.Location = new System.Drawing.Point(290, 100);
      this.eccPumpPressureFromLabelTextBox.Name = "eccPumpPressureFromLabelTextBox";
      this.eccPumpPressureFromLabelTextBox.Size = new System.Drawing.Size(100, 20);
      this.eccPumpPressureFromLabelTextBox.TabIndex = 7;
      // 
      // label51
      // 
      this.label51.AutoSize = true;
      this.label51.Location = new System.Drawing.Point(396, 103);
      this.label51.Name = "label51";
      this.label51.TabIndex = 8;
      this.label51.Text = "(as printed on the pump label)";
      // 
      // label52
      // 
      this.label52.AutoSize = true;
      this.label52.Location = new System.Drawing.Point(10, 130);
      this.label52.Name = "label52";
      this.label52.TabIndex = 9;
      this.label52.Text = "Pump Vacuum from Label:";
      // 
      // eccPumpVacuumFromLabelTextBox
      // 
      this.eccPumpVacuumFromLabelTextBox.Location = new System.Drawing.Point(290, 127);
      this.eccPumpVacuumFromLabelTextBox.Name = "eccPumpVacuumFromLabelTextBox";
      this.eccPumpVacuumFromLabelTextBox.Size = new System.Drawing.Size(100, 20);
      this.eccPumpVacuumFromLabelTextBox.TabIndex = 10;
      // 
      // label53
      // 
      this.label53.AutoSize = true;
      this.label53.Location = new System.Drawing.Point(396, 130);
      this.label53.Name = "label53";
      this.label53.TabIndex = 11;
      this.label53.Text = "(as printed on the pump label)";
      // 
      // label36
      // 
      this.label36.AutoSize = true;
      this.label36.Location = new System.Drawing.Point(10, 157);
      this.label36.Name = "label36";
      this.label36.TabIndex = 12;
      this.label36.Text = "Background Current Before Exposure to Ozone:";
      // 
      // backgroundCurrentBeforeExposureToO3TextBox
      // 
      this.backgroundCurrentBeforeExposureToO3TextBox.Location = new System.Drawing.Point(290, 154);
      this.backgroundCurrentBeforeExposureToO3TextBox.Name = "backgroundCurrentBeforeExposureToO3TextBox";
      this.backgroundCurrentBeforeExposureToO3TextBox.Size = new System.Drawing.Size(100, 20);
      this.backgroundCurrentBeforeExposureToO3TextBox.TabIndex = 13;
      // 
      // label38
      // 
      this.label38.AutoSize = true;
      this.label38.Location = new System.Drawing.Point(396, 157);
      this.label38.Name = "label38";
      this.label38.TabIndex = 14;
      this.label38.Text = "uA";
      // 
      // label35
      // 
      this.label35.AutoSize = true;
      this.label35.Location = new System.Drawing.Point(10, 184);
      this.label35.Name = "label35";
      this.label35.TabIndex = 15;
      this.label35.Text = "Time to Drop from 4 to 1.5 uA:";
      // 
      // timeToDropFrom4To1p5uATextBox
      // 
      this.timeToDropFrom4To1p5uATextBox.Location = new System.Drawing.Point(290, 181);
      this.timeToDropFrom4To1p5uATextBox.Name = "timeToDropFrom4To1p5uATextBox";
      this.timeToDropFrom4To1p5uATextBox.Size = new System.Drawing.Size(100, 20);
      this.timeToDropFrom4To1p5uATextBox.TabIndex = 16;
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(396, 184);
      this.label5.Name = "label5";
      this.label5.TabIndex = 17;
      this.label5.Text = "s";
      // 
      // label54
      // 
      this.label54.AutoSize = true;
      this.label54.Location = new System.Drawing.Point(10, 211);
      this.label54.Name = "label54";
      this.label54.TabIndex = 18;
      this.label54.Text = "Background Current 10 min After Ozone Exposure:";
      // 
      // backgroundCurrent10MinutesAfterO3ExposureTextBox
      // 
      this.backgroundCurrent10MinutesAfterO3ExposureTextBox.Location = new System.Drawing.Point(290, 208);
      this.backgroundCurrent10MinutesAfterO3ExposureTextBox.Name = "backgroundCurrent10MinutesAfterO3ExposureTextBox";
      this.backgroundCurrent10MinutesAfterO3ExposureTextBox.Size = new System.Drawing.Size(100, 20);
      this.backgroundCurrent10MinutesAfterO3ExposureTextBox.TabIndex = 19;
      // 
      // label55
      // 
      this.label55.AutoSize = true;
      this.label55.Location = new System.Drawing.Point(396, 211);
      this.label55.Name = "label55";
      this.label55.TabIndex = 20;
      this.label55.Text = "uA";
      // 
      // label56
      // 
      this.label56.AutoSize = true;
      this.label56.Location = new System.Drawing.Point(10, 238);
      this.label56.Name = "label56";
      this.label56.TabIndex = 21;
      this.label56.Text = "Cathode Solution Number or Date:";
      // 
      // cathodeSolutionNumberOrDateTextBox
      // 
      this.cathodeSolutionNumberOrDateTextBox.Location = new System.Drawing.Point(290, 235);
      this.cathodeSolutionNumberOrDateTextBox.Name = "cathodeSolutionNumberOrDateTextBox";
      this.cathodeSolutionNumberOrDateTextBox.Size = new System.Drawing.Size(200, 20);
      this.cathodeSolutionNumberOrDateTextBox.TabIndex = 22;
      // 
      // label76
      // 
      this.label76.AutoSize = true;
      this.label76.Location = new System.Drawing.Point(10, 265);
      this.label76.Name = "label76";
      this.label76.TabIndex = 23;
      this.label76.Text = "Ozone A/D System:";
      // 
      // adSystemComboBox
      // 
      this.adSystemComboBox.FormattingEnabled = true;
      this.adSystemComboBox.Location = new System.Drawing.Point(290, 262);
      this.adSystemComboBox.Name = "adSystemComboBox";
      this.adSystemComboBox.Size = new System.Drawing.Size(200, 21);
      this.adSystemComboBox.TabIndex = 24;
      // 
      // hygroTabPage
      // 
      this.hygroTabPage.Controls.Add(this.panel2);
      this.hygroTabPage.Controls.Add(this.groupBox13);
      this.hygroTabPage.Padding = new System.Windows.Forms.Padding(3);
      this.hygroTabPage.UseVisualStyleBackColor = true;
      this.hygroTabPage.Name = "hygroTabPage";
      this.hygroTabPage.TabIndex = 5;
      this.hygroTabPage.Text = "Hygrometer";
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.hygrometerAttachedCheckBox);
      this.panel2.Location = new System.Drawing.Point(6, 6);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(740, 28);
      this.panel2.TabIndex = 0;
      // 
      // hygrometerAttachedCheckBox
      // 
      this.hygrometerAttachedCheckBox.AutoSize = true;
      this.hygrometerAttachedCheckBox.UseVisualStyleBackColor = true;
      this.hygrometerAttachedCheckBox.Location = new System.Drawing.Point(4, 6);
      this.hygrometerAttachedCheckBox.Name = "hygrometerAttachedCheckBox";
      this.hygrometerAttachedCheckBox.TabIndex = 0;
      this.hygrometerAttachedCheckBox.Text = "Hygrometer Attached";
      this.hygrometerAttachedCheckBox.CheckedChanged += new System.EventHandler(this.hygrometerAttachedCheckBox_CheckedChanged);
      // 
      // groupBox13
      // 
      this.groupBox13.Controls.Add(this.hygroMirrorCalLabel);
      this.groupBox13.Controls.Add(this.hygroMirrorNumberComboBox);
      this.groupBox13.Controls.Add(this.hygroIgnoreCalibrationPacketsCheckBox);
      this.groupBox13.TabStop = false;
      this.groupBox13.Location = new System.Drawing.Point(6, 40);
      this.groupBox13.Name = "groupBox13";
      this.groupBox13.Size = new System.Drawing.Size(740, 85);
      this.groupBox13.TabIndex = 1;
      this.groupBox13.Text = "Mirror Calibration";
      // 
      // hygroMirrorCalLabel
      // 
      this.hygroMirrorCalLabel.AutoSize = true;
      this.hygroMirrorCalLabel.Location = new System.Drawing.Point(10, 25);
      this.hygroMirrorCalLabel.Name = "hygroMirrorCalLabel";
      this.hygroMirrorCalLabel.TabIndex = 0;
      this.hygroMirrorCalLabel.Text = "Mirror Calibration:";
      // 
      // hygroMirrorNumberComboBox (filled from the thermistor calibrations)
      // 
      this.hygroMirrorNumberComboBox.FormattingEnabled = true;
      this.hygroMirrorNumberComboBox.Location = new System.Drawing.Point(150, 22);
      this.hygroMirrorNumberComboBox.Name = "hygroMirrorNumberComboBox";
      this.hygroMirrorNumberComboBox.Size = new System.Drawing.Size(250, 21);
      this.hygroMirrorNumberComboBox.TabIndex = 1;
      this.hygroMirrorNumberComboBox.SelectedIndexChanged += new System.EventHandler(this.hygroMirrorNumberComboBox_SelectedIndexChanged);
      // 
      // hygroIgnoreCalibrationPacketsCheckBox
      // 
      this.hygroIgnoreCalibrationPacketsCheckBox.AutoSize = true;
      this.hygroIgnoreCalibrationPacketsCheckBox.UseVisualStyleBackColor = true;
      this.hygroIgnoreCalibrationPacketsCheckBox.Location = new System.Drawing.Point(10, 52);
      this.hygroIgnoreCalibrationPacketsCheckBox.Name = "hygroIgnoreCalibrationPacketsCheckBox";
      this.hygroIgnoreCalibrationPacketsCheckBox.TabIndex = 2;
      this.hygroIgnoreCalibrationPacketsCheckBox.Text = "Ignore the hygrometer's calibration packets and use the calibration selected above";
      // 
      // multipleInstrumentsTabPage
      // 
      this.multipleInstrumentsTabPage.Controls.Add(this.groupBox14);
      this.multipleInstrumentsTabPage.Padding = new System.Windows.Forms.Padding(3);
      this.multipleInstrumentsTabPage.UseVisualStyleBackColor = true;
      this.multipleInstrumentsTabPage.Name = "multipleInstrumentsTabPage";
      this.multipleInstrumentsTabPage.TabIndex = 6;
      this.multipleInstrumentsTabPage.Text = "Multiple Instruments";
      // 
      // groupBox14
      // 
      this.groupBox14.Controls.Add(this.richTextBox1);
      this.groupBox14.Controls.Add(this.multipleOzonesondesCheckBox);
      this.groupBox14.Controls.Add(this.multipleOzonesondesPanel);
      this.groupBox14.Controls.Add(this.richTextBox2);
      this.groupBox14.Controls.Add(this.multipleHygrometersCheckBox);
      this.groupBox14.Controls.Add(this.multipleHygrometersPanel);
      this.groupBox14.Controls.Add(this.pictureBox1);
      this.groupBox14.TabStop = false;
      this.groupBox14.Location = new System.Drawing.Point(6, 6);
      this.groupBox14.Name = "groupBox14";
      this.groupBox14.Size = new System.Drawing.Size(740, 290);
      this.groupBox14.TabIndex = 0;
      this.groupBox14.Text = "Several Instruments of One Kind on the Radiosonde";
      // 
      // richTextBox1
      // 
      this.richTextBox1.ReadOnly = true;
      this.richTextBox1.Location = new System.Drawing.Point(10, 20);
      this.richTextBox1.Name = "richTextBox1";
      this.richTextBox1.Size = new System.Drawing.Size(600, 45);
      this.richTextBox1.TabIndex = 0;
      this.richTextBox1.Text = "When several ozonesondes are daisy-chained to the radiosonde, check the box below and choose the chain number of the one to record. Ozone packets from the other chain numbers are ignored.";
      // 
      // multipleOzonesondesCheckBox
      // 
      this.multipleOzonesondesCheckBox.AutoSize = true;
      this.multipleOzonesondesCheckBox.UseVisualStyleBackColor = true;
      this.multipleOzonesondesCheckBox.Location = new System.Drawing.Point(10, 70);
      this.multipleOzonesondesCheckBox.Name = "multipleOzonesondesCheckBox";
      this.multipleOzonesondesCheckBox.TabIndex = 1;
      this.multipleOzonesondesCheckBox.Text = "Multiple Ozonesondes Attached";
      this.multipleOzonesondesCheckBox.CheckedChanged += new System.EventHandler(this.multipleOzonesondesCheckBox_CheckedChanged);
      // 
      // multipleOzonesondesPanel
      // 
      this.multipleOzonesondesPanel.Controls.Add(this.label15);
      this.multipleOzonesondesPanel.Controls.Add(this.ozonesondeChainNumberComboBox);
      this.multipleOzonesondesPanel.Enabled = false;
      this.multipleOzonesondesPanel.Location = new System.Drawing.Point(10, 93);
      this.multipleOzonesondesPanel.Name = "multipleOzonesondesPanel";
      this.multipleOzonesondesPanel.Size = new System.Drawing.Size(400, 28);
      this.multipleOzonesondesPanel.TabIndex = 2;
      // 
      // label15
      // 
      this.label15.AutoSize = true;
      this.label15.Location = new System.Drawing.Point(0, 6);
      this.label15.Name = "label15";
      this.label15.TabIndex = 0;
      this.label15.Text = "Ozonesonde Chain Number:";
      // 
      // ozonesondeChainNumberComboBox (item i is chain number i + 1)
      // 
      this.ozonesondeChainNumberComboBox.FormattingEnabled = true;
      this.ozonesondeChainNumberComboBox.Items.AddRange(new object[] {
        "1",
        "2",
        "3",
        "4"});
      this.ozonesondeChainNumberComboBox.Location = new System.Drawing.Point(190, 3);
      this.ozonesondeChainNumberComboBox.Name = "ozonesondeChainNumberComboBox";
      this.ozonesondeChainNumberComboBox.Size = new System.Drawing.Size(80, 21);
      this.ozonesondeChainNumberComboBox.TabIndex = 1;
      this.ozonesondeChainNumberComboBox.Text = "any";
      // 
      // richTextBox2
      // 
      this.richTextBox2.ReadOnly = true;
      this.richTextBox2.Location = new System.Drawing.Point(10, 140);
      this.richTextBox2.Name = "richTextBox2";
      this.richTextBox2.Size = new System.Drawing.Size(600, 45);
      this.richTextBox2.TabIndex = 3;
      this.richTextBox2.Text = "When several hygrometers are daisy-chained to the radiosonde, check the box below and choose the chain number of the one to record. Hygrometer packets from the other chain numbers are ignored.";
      // 
      // multipleHygrometersCheckBox
      // 
      this.multipleHygrometersCheckBox.AutoSize = true;
      this.multipleHygrometersCheckBox.UseVisualStyleBackColor = true;
      this.multipleHygrometersCheckBox.Location = new System.Drawing.Point(10, 190);
      this.multipleHygrometersCheckBox.Name = "multipleHygrometersCheckBox";
      this.multipleHygrometersCheckBox.TabIndex = 4;
      this.multipleHygrometersCheckBox.Text = "Multiple Hygrometers Attached";
      this.multipleHygrometersCheckBox.CheckedChanged += new System.EventHandler(this.multipleHygrometersCheckBox_CheckedChanged);
      // 
      // multipleHygrometersPanel
      // 
      this.multipleHygrometersPanel.Controls.Add(this.label14);
      this.multipleHygrometersPanel.Controls.Add(this.hygrometerChainNumberComboBox);
      this.multipleHygrometersPanel.Enabled = false;
      this.multipleHygrometersPanel.Location = new System.Drawing.Point(10, 213);
      this.multipleHygrometersPanel.Name = "multipleHygrometersPanel";
      this.multipleHygrometersPanel.Size = new System.Drawing.Size(400, 28);
      this.multipleHygrometersPanel.TabIndex = 5;
      // 
      // label14
      // 
      this.label14.AutoSize = true;
      this.label14.Location = new System.Drawing.Point(0, 6);
      this.label14.Name = "label14";
      this.label14.TabIndex = 0;
      this.label14.Text = "Hygrometer Chain Number:";
      // 
      // hygrometerChainNumberComboBox (item i is chain number i + 1)
      // 
      this.hygrometerChainNumberComboBox.FormattingEnabled = true;
      this.hygrometerChainNumberComboBox.Items.AddRange(new object[] {
        "1",
        "2",
        "3",
        "4"});
      this.hygrometerChainNumberComboBox.Location = new System.Drawing.Point(190, 3);
      this.hygrometerChainNumberComboBox.Name = "hygrometerChainNumberComboBox";
      this.hygrometerChainNumberComboBox.Size = new System.Drawing.Size(80, 21);
      this.hygrometerChainNumberComboBox.TabIndex = 1;
      this.hygrometerChainNumberComboBox.Text = "any";
      // 
      // pictureBox1
      // 
      this.pictureBox1.TabStop = false;
      this.pictureBox1.Location = new System.Drawing.Point(630, 20);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(100, 100);
      this.pictureBox1.TabIndex = 6;
      // 
      // otherInstrumentsTabPage
      // 
      this.otherInstrumentsTabPage.Controls.Add(this.label58);
      this.otherInstrumentsTabPage.Controls.Add(this.instrumentPluginsCheckedListBox);
      this.otherInstrumentsTabPage.Controls.Add(this.pluginDescriptionRichTextBox);
      this.otherInstrumentsTabPage.Controls.Add(this.instrumentPluginsConfigPanel);
      this.otherInstrumentsTabPage.Padding = new System.Windows.Forms.Padding(3);
      this.otherInstrumentsTabPage.UseVisualStyleBackColor = true;
      this.otherInstrumentsTabPage.Name = "otherInstrumentsTabPage";
      this.otherInstrumentsTabPage.TabIndex = 7;
      this.otherInstrumentsTabPage.Text = "Other";
      // 
      // label58
      // 
      this.label58.AutoSize = true;
      this.label58.Location = new System.Drawing.Point(6, 9);
      this.label58.Name = "label58";
      this.label58.TabIndex = 0;
      this.label58.Text = "Instrument Plug-ins (check to enable for this flight):";
      // 
      // instrumentPluginsCheckedListBox
      // 
      this.instrumentPluginsCheckedListBox.CheckOnClick = true;
      this.instrumentPluginsCheckedListBox.FormattingEnabled = true;
      this.instrumentPluginsCheckedListBox.Location = new System.Drawing.Point(6, 28);
      this.instrumentPluginsCheckedListBox.Name = "instrumentPluginsCheckedListBox";
      this.instrumentPluginsCheckedListBox.Size = new System.Drawing.Size(250, 300);
      this.instrumentPluginsCheckedListBox.TabIndex = 1;
      this.instrumentPluginsCheckedListBox.SelectedIndexChanged += new System.EventHandler(this.instrumentPluginsCheckedListBox_SelectedIndexChanged);
      // 
      // pluginDescriptionRichTextBox
      // 
      this.pluginDescriptionRichTextBox.ReadOnly = true;
      this.pluginDescriptionRichTextBox.Location = new System.Drawing.Point(6, 334);
      this.pluginDescriptionRichTextBox.Name = "pluginDescriptionRichTextBox";
      this.pluginDescriptionRichTextBox.Size = new System.Drawing.Size(250, 170);
      this.pluginDescriptionRichTextBox.TabIndex = 2;
      // 
      // instrumentPluginsConfigPanel
      // 
      this.instrumentPluginsConfigPanel.AutoScroll = true;
      this.instrumentPluginsConfigPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.instrumentPluginsConfigPanel.Location = new System.Drawing.Point(262, 28);
      this.instrumentPluginsConfigPanel.Name = "instrumentPluginsConfigPanel";
      this.instrumentPluginsConfigPanel.Size = new System.Drawing.Size(484, 476);
      this.instrumentPluginsConfigPanel.TabIndex = 3;
      // 
      // ConfigForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(784, 597);
      this.Controls.Add(this.tabControl1);
      this.Controls.Add(this.factoryDefaultsButton);
      this.Controls.Add(this.advancedOptionsButton);
      this.Controls.Add(this.okButton);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ConfigForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Configuration";
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.tabControl1.ResumeLayout(false);
      this.acquisitionTabPage.ResumeLayout(false);
      this.acquisitionTabPage.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.groupBox6.ResumeLayout(false);
      this.groupBox6.PerformLayout();
      this.groupBox3.ResumeLayout(false);
      this.groupBox3.PerformLayout();
      this.stationTabPage.ResumeLayout(false);
      this.stationTabPage.PerformLayout();
      this.groupBox7.ResumeLayout(false);
      this.groupBox7.PerformLayout();
      this.groupBox8.ResumeLayout(false);
      this.groupBox8.PerformLayout();
      this.groupBox12.ResumeLayout(false);
      this.groupBox12.PerformLayout();
      this.balloonTabPage.ResumeLayout(false);
      this.balloonTabPage.PerformLayout();
      this.groupBox9.ResumeLayout(false);
      this.groupBox9.PerformLayout();
      this.groupBox15.ResumeLayout(false);
      this.groupBox15.PerformLayout();
      this.ozoneTabPage.ResumeLayout(false);
      this.ozoneTabPage.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.groupBox4.ResumeLayout(false);
      this.groupBox4.PerformLayout();
      this.groupBox10.ResumeLayout(false);
      this.groupBox10.PerformLayout();
      this.groupBox5.ResumeLayout(false);
      this.groupBox5.PerformLayout();
      this.groupBox11.ResumeLayout(false);
      this.groupBox11.PerformLayout();
      this.ozoneMetaTabPage.ResumeLayout(false);
      this.ozoneMetaTabPage.PerformLayout();
      this.gruanOzoneGroupBox.ResumeLayout(false);
      this.gruanOzoneGroupBox.PerformLayout();
      this.hygroTabPage.ResumeLayout(false);
      this.hygroTabPage.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      this.groupBox13.ResumeLayout(false);
      this.groupBox13.PerformLayout();
      this.multipleInstrumentsTabPage.ResumeLayout(false);
      this.multipleInstrumentsTabPage.PerformLayout();
      this.groupBox14.ResumeLayout(false);
      this.groupBox14.PerformLayout();
      this.multipleOzonesondesPanel.ResumeLayout(false);
      this.multipleOzonesondesPanel.PerformLayout();
      this.multipleHygrometersPanel.ResumeLayout(false);
      this.multipleHygrometersPanel.PerformLayout();
      this.otherInstrumentsTabPage.ResumeLayout(false);
      this.otherInstrumentsTabPage.PerformLayout();
      this.ResumeLayout(false);
      }
  }
}
