/*
 * Validates the entries of a flight configuration dialog, copies them into Settings.Default and
 * saves them, and keeps the dialog's controls in step with each other while the user edits.
 * okButton_Click reads the fields in a fixed order and stops at the first failed parse or check
 * with a message box. Values assigned before that point stay set in memory but are not saved, and
 * DialogResult is not set. On success it derives the output folder and file names from the flight
 * name and a UTC date, creates the folders, pushes the checked state into each plugin, lets each
 * enabled plugin parse its own panel, saves and closes with OK. The other handlers enable or
 * disable groups of fields, fill fields from the station and solution lists, reload a saved
 * .rawconfig next to a chosen RAW file through ProgramSettings and LoadFromSettings, and compute
 * an RH flowrate correction from lab measurements.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;

using PluginReference;
using System.IO;
using SkySonde_Client.Properties;

namespace SkySonde_Client
{
    public partial class ConfigForm : Form
    {
        /// <summary>
        /// The outer try catches anything the inner steps throw, including the explicit throws for
        /// a missing station name, solution name or hygrometer calibration. Each early return
        /// leaves DialogResult unset, so the form stays open for correction. The steps run top to
        /// bottom, so a later failure still leaves earlier Settings.Default fields changed in
        /// memory.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                Settings.Default.dataSource = dataSourceComboBox.Text;
                Settings.Default.serverAddress = iMetServerAddressTextBox.Text;
                try
                {
                    // int.Parse raises FormatException for non-numeric text, which is handled
                    // here. An out-of-range number such as 99999999999 raises OverflowException
                    // instead, which falls through to the outer catch.
                    Settings.Default.serverPort = int.Parse(iMetServerPortTextBox.Text);
                }
                catch (FormatException f)
                {
                    MessageBox.Show(this, "Error parsing server port field:\n\n" + f.ToString(),
                        "Parsing Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }

                string outputDir = outputDirectoryTextBox.Text;
                // make sure we have write access... if not, let user know to upgrade permissions
                if (!HasWriteAccessToFolder(outputDir)) {
                    MessageBox.Show(this, "Cannot access output directory for writing, try <My Documents>\\SkySonde Data instead",
                        "Directory Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }

                // --- store settings
                Settings.Default.outputDirectory = outputDir;
                // make sure there's an ending "\"

                if (outputDir.Length > 0)

                {
                    // Appends the separator so that later concatenations such as outputDir +
                    // dateString name a subfolder. For example "C:\Data" becomes "C:\Data\". An
                    // empty directory skips this, and the later paths become relative to the
                    // current directory.
                    if (!outputDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        outputDir = outputDir + Path.DirectorySeparatorChar;
                        Settings.Default.outputDirectory = outputDir;
                    }
                }
                // The name is lowercased before the empty check and before it is used to build
                // every output file name, so "ABC" and "abc" give the same files.
                Settings.Default.balloonProFlightName = balloonCompatibleFlightNameTextBox.Text.ToLower();
                if (Settings.Default.balloonProFlightName == "")
                {
                    MessageBox.Show(this, "\"Flight Name\" must be nonempty", "Empty Field Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }

                Settings.Default.enableGPSOutput = enableGPSNMEAOutputCheckBox.Checked;
                // Because of short-circuit evaluation, the Yes/No prompt only appears when the
                // source contains "RAW" and GPS output is on. Answering No abandons the OK without
                // saving.
                if ((Settings.Default.dataSource.Contains("RAW")) && Settings.Default.enableGPSOutput && (MessageBox.Show(this, "Warning: reprocessing will be slow with GPS output enabled.  Continue?",
                        "Warning",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning) == DialogResult.No ))
                {
                    return;
                }

                Settings.Default.gpsOutputPort = gpsNMEAOutputPortComboBox.Text;

                // reprocessing stuff first

                string rawFileName = rawFileTextBox.Text;
                // A RAW file is required for every data source whose text does not contain
                // "SkySonde Server". The name is stored even when empty for the server source.
                if (rawFileName.Length == 0 && (!Settings.Default.dataSource.Contains ( "SkySonde Server" )))
                {
                    MessageBox.Show(this, "Reprocessing raw file name can not be empty in reprocessing mode",
                        "Empty Field Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
                Settings.Default.reprocessingRAWFileName = rawFileName;

                // -- flight info
                Settings.Default.radiosondeType = radiosondeTypeComboBox.Text;
                Settings.Default.iMetSerialNumber = iMetSerialNumberTextBox.Text;
                Settings.Default.pressureAltitudeDataSource = pressureAltitudeSourceComboBox.Text;
                // This is always set to true whatever the form shows.
                Settings.Default.applySolarRadiationCorrection = true;

                // Index 0 maps to Helium and index 1 to Hydrogen. Any other index, including -1
                // when nothing is selected, stores an empty string.
                if (balloonFillGasComboBox.SelectedIndex == 0)
                {
                    Settings.Default.balloonFillGas = "Helium";
                }
                else if (balloonFillGasComboBox.SelectedIndex == 1)
                {
                    Settings.Default.balloonFillGas = "Hydrogen";
                } 
                else
                {
                    Settings.Default.balloonFillGas = ""; 
                }

                //-- balloon info
                Settings.Default.balloonType = balloonTypeComboBox.Text.Trim();
                Settings.Default.balloonWeight = balloonWeightTextBox.Text.Trim();
                Settings.Default.balloonOtherWeightWhileFilling = otherWeightWhileFillingTextBox.Text.Trim();
                Settings.Default.balloonPayloadWeight = payloadWeightTextBox.Text.Trim();
                Settings.Default.balloonFillingPayoffWeight = fillingPayoffWeightTextBox.Text.Trim();
                Settings.Default.balloonLiftPercentage = liftPercentageTextBox.Text.Trim();
                Settings.Default.balloonUnwinderLength = unwinderLengthComboBox.Text.Trim();
                Settings.Default.balloonParachuteType = parachuteTypeComboBox.Text.Trim();
                // Whitespace-only text is rejected. Any non-empty text is stored as typed, without
                // parsing the rates.
                if (riseRatesForPredictionComboBox.Text.Trim ( ) != "" )
                {
                    Settings.Default.riseRatesForPrediction = riseRatesForPredictionComboBox.Text.Trim ( ) ;
                }
                else
                {
                    MessageBox.Show(this, "Invalid rise rates for prediction");
                    return;
                }
                try
                {
                    // double.Parse uses the current culture's decimal separator. Any exception,
                    // including overflow, is reported here with a message that mentions station
                    // fields.
                    Settings.Default.balloonCeilingForPrediction = double.Parse(balloonCeilingForPredictionTextBox.Text);
                }
                catch (Exception f)
                {
                    MessageBox.Show(this, "Error parsing balloon ceiling, make sure all station fields are filled out. \n\n" + f.ToString(),
                        "Parsing Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
                Settings.Default.notesAboutTheFlight = notesAboutTheFlightRichTextBox.Text.Trim();

                // -- station
                if (stationNameTextBox.Text.Trim() == "")
                {
                    // Throwing hands control to the outer catch, which shows the message with its
                    // stack trace and keeps the dialog open.
                    throw new Exception("Missing station name");
                }
                Settings.Default.stationName = stationNameTextBox.Text;
                Settings.Default.stationNameAbbreviation = stationNameAbbreviationTextBox.Text;
                try
                {
                    Settings.Default.stationLatitude = double.Parse(stationLatitudeTextBox.Text);
                    Settings.Default.stationLongitude = double.Parse(stationLongitudeTextBox.Text);
                    Settings.Default.stationAltitude = double.Parse(stationAltitudeTextBox.Text);
                    // When the first radiosonde packet supplies station conditions, NaN is stored
                    // as the marker and the pressure, temperature and humidity boxes are not
                    // parsed at all. In either case latitude, longitude, altitude and landing
                    // altitude must parse.
                    if (useFirstRadiosondePacketCheckBox.Checked)
                    {
                        Settings.Default.useFirstRadiosondePacketForStationInfo = true;
                        Settings.Default.stationPressure = double.NaN;
                        Settings.Default.stationTemperature = double.NaN;
                        Settings.Default.stationHumidity = double.NaN;
                    }
                    else
                    {
                        Settings.Default.useFirstRadiosondePacketForStationInfo = false;
                        Settings.Default.stationPressure = double.Parse(stationPressureTextBox.Text);
                        Settings.Default.stationTemperature = double.Parse(stationTemperatureTextBox.Text);
                        Settings.Default.stationHumidity = double.Parse(stationHumidityTextBox.Text);
                    }
                    // Wind speed and direction are stored as raw text, so empty or non-numeric
                    // values are accepted.
                    Settings.Default.stationWindSpeed = stationWindSpeedTextBox.Text;
                    Settings.Default.stationWindDirection = stationWindDirTextBox.Text;
                    Settings.Default.stationLandingAltitude = double.Parse(stationLandingAltitudeTextBox.Text);
                }
                catch (Exception f)
                {
                    MessageBox.Show(this, "Error parsing station information, make sure all station fields are filled out. \n\n" + f.ToString(),
                        "Parsing Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }

                // -- ozonesonde
                Settings.Default.ozonesondeAttached = ozonesondeAttachecCheckBox.Checked;
                if (Settings.Default.ozonesondeAttached)
                {
                    Settings.Default.ozoneSerialNumber = ozoneSeriaNumberTextBox.Text;
                    try
                    {
                        double cellBkg = double.Parse(ozoneCellBackgroundTextBox.Text);
                        // The accepted range is 0 to 0.04 inclusive. A value such as 0.05 or -0.01
                        // triggers the prompt, and Yes stores it unchanged.
                        if (cellBkg < 0 || cellBkg > 0.04)
                        {
                            if (MessageBox.Show(this, "Ozone background set to extreme value out of range, continue?",
                                "",
                                MessageBoxButtons.YesNo) == DialogResult.No)
                            {
                                return;
                            }
                        }
                        Settings.Default.ozoneCellBackground = cellBkg;
                        Settings.Default.ozonePumpFlowrate = double.Parse(ozonePumpFlowrateTextBox.Text);
                        Settings.Default.ozoneRHFlowrateCorrection = double.Parse(ozoneRHFlowrateCorrectionTextBox.Text);
                        Settings.Default.ozoneSolutionVolume = ozoneSolutionVolumeTextBox.Text.Trim();
                    }
                    catch (FormatException f2)
                    {
                        MessageBox.Show(this, "Error parsing ozonesonde information: \n\n" + f2.ToString(),
                            "Parsing Error",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;
                    }

                    // set up the pump efficiency correction settings
                    ProgramSettings.PumpEfficiencyCorrection pec = (ProgramSettings.PumpEfficiencyCorrection) pumpEfficiencyCorrectionComboBox.SelectedItem;
                    if (pec.IsCubicPoly)
                    {
                        programSettings.PumpEff = new PumpEfficiency.CubicCoeffPumpEfficiency(pec.Name, pec.Description,
                                                                                              pec.PC0, pec.PC1, pec.PC2, pec.PC3);
                    }
                    else
                    {
                        programSettings.PumpEff = new PumpEfficiency.PressureCorrPairsPumpEfficiency(pec.Name, pec.Description,
                                                                                              pec.Pressures, pec.Corrections);
                    }
                    Settings.Default.pumpEfficiencyCorrection = programSettings.PumpEff.Name;

                    // These parses sit outside the inner try, so a bad lab temperature or humidity
                    // is reported by the outer catch's generic error box.
                    Settings.Default.ozoneLabTemperature = double.Parse(ozoneLabTemperatureTextBox.Text);
                    Settings.Default.ozoneLabHumidity = double.Parse(ozoneLabHumidityTextBox.Text);

                    Settings.Default.pumpTempDuringFlowrateMeas = pumpTempDuringFlowrateMeasTextBox.Text.Trim();
                    Settings.Default.samplingHumidityDuringFlowrateMeas = samplingHumidityDuringFlowrateMeasTextBox.Text.Trim();
                    Settings.Default.labPressureDuringFlowrateMeas = labPressureDuringFlowrateMeasTextBox.Text.Trim();
                    

                    Settings.Default.ozoneSolution = ozoneSolutionTextBox.Text.Trim();
                    // This check runs after the other ozone fields are already assigned, and the
                    // throw reaches the outer catch.
                    if (Settings.Default.ozoneSolution == "")
                    {
                        throw new Exception("No ozonesolude solution name provided");
                    }
                }
                else
                {
                    // When no ozonesonde is attached, these fields get placeholder values.
                    // Solution volume, pump efficiency, the flowrate-measurement texts and the
                    // calibration-record fields are left as they were.
                    Settings.Default.ozoneSerialNumber="n/a";
                    Settings.Default.ozoneCellBackground=0.0;
                    Settings.Default.ozonePumpFlowrate=0.0;
                    Settings.Default.ozoneRHFlowrateCorrection = 0.0;
                    Settings.Default.ozoneLabTemperature = 0.0;
                    Settings.Default.ozoneLabHumidity = 0.0;
                    Settings.Default.ozoneSolution=""; 
                }

                // -- hygrometer
                Settings.Default.hygrometerAttached = hygrometerAttachedCheckBox.Checked;

                if (Settings.Default.hygrometerAttached)
                {
                    // A null selection throws to the outer catch. Otherwise the cast assumes the
                    // items are thermistor Calibration objects, and only their ThermistorNumber is
                    // stored.
                    if (hygroMirrorNumberComboBox.SelectedItem == null)
                    {
                        throw new Exception("No hygrometer mirror calibration selected");
                    }
                    var hcal = (ThermistorCalibrations.Calibration)hygroMirrorNumberComboBox.SelectedItem;
                    Settings.Default.hygroMirrorNumber = hcal.ThermistorNumber;
                }
                else
                {
                    // "9999" is stored as the mirror number when no hygrometer is attached. The
                    // Intersema pressure source is refused only in this branch.
                    Settings.Default.hygroMirrorNumber = "9999";
                    if (Settings.Default.pressureAltitudeDataSource.Contains("Intersema"))
                    {
                        throw new Exception("Cannot use the Intersema pressure/altitude data source without a hygrometer attached");
                    }
                }
                Settings.Default.hygroIgnoreCalibrationPackets = hygroIgnoreCalibrationPacketsCheckBox.Checked;
                // The date defaults to now in UTC. For a "RAW File" source it is replaced by the
                // start time that GetStartUTCDateTimeFromRAW reads from the chosen file, so
                // reprocessed output is named after the flight's own day.
                DateTime utcFromRAWFileName = DateTime.UtcNow;
                if (Settings.Default.dataSource.Contains("RAW File"))
                {
                    utcFromRAWFileName = ExtraCalculations.GetStartUTCDateTimeFromRAW(Settings.Default.reprocessingRAWFileName);
                }

                // The format pads the year to four digits and the month and day to two, so flight
                // "abc" gives "abc_YYYYMMDD", with March written as 03.
                string dateString = String.Format("{0}_{1:d4}{2:d2}{3:d2}", Settings.Default.balloonProFlightName,
                                                  utcFromRAWFileName.Year, 
                                                  utcFromRAWFileName.Month, 
                                                  utcFromRAWFileName.Day);

                string outputSubDir = dateString + Path.DirectorySeparatorChar;
                Settings.Default.outputSubdirectory = outputSubDir;

                Settings.Default.outputFileCSV = dateString + ".csv";
                Settings.Default.outputFileRAW = dateString + ".raw";
                Settings.Default.outputFileRawConfig = dateString + ".rawconfig";
                // The .dat and .de1 names use the flight name alone, for example "abcflt.dat" and
                // "abcpre.dat". The CSV, RAW, rawconfig and KML names carry the date.
                Settings.Default.outputFileFltDat = Settings.Default.balloonProFlightName + "flt.dat";
                Settings.Default.outputFilePreDat = Settings.Default.balloonProFlightName + "pre.dat";
                Settings.Default.outputFileDe1 = Settings.Default.balloonProFlightName + ".de1";
                Settings.Default.outputFileKML = dateString + ".kml";
                // Directory.CreateDirectory also builds any missing parent folders. The second
                // call depends on outputDir already ending in a separator.
                if (!Directory.Exists(outputDir))
                {
                    Directory.CreateDirectory(outputDir);
                }
                if (!Directory.Exists(outputDir + dateString))
                {
                    Directory.CreateDirectory(outputDir + dateString);
                }

                // Only the live server source checks for existing output. Choosing Cancel in the
                // warning returns without saving.
                if (Settings.Default.dataSource.Contains("SkySonde Server"))
                {
                    string CSVFileName = outputDir + outputSubDir + Settings.Default.outputFileCSV;
                    string RAWFileName = outputDir + outputSubDir + Settings.Default.outputFileRAW;
                    string PreDatFileName = outputDir + outputSubDir + Settings.Default.outputFilePreDat;
                    string FltDatFileName = outputDir + outputSubDir + Settings.Default.outputFileFltDat;

                    if ((File.Exists(CSVFileName)) ||
                        (File.Exists(RAWFileName)) ||
                        (File.Exists(PreDatFileName)) ||
                        (File.Exists(FltDatFileName)))
                    {
                        if (MessageBox.Show(this, "Warning: output files exist and will be appended to (header info will be left unchanged)",
                        "Warning",
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Warning) != DialogResult.OK)
                        {
                            return;
                        }
                    }
                }

                // -- miscellaneous
                Settings.Default.multipleOzonesondesAttached = multipleOzonesondesCheckBox.Checked;
                if (Settings.Default.multipleOzonesondesAttached)
                {
                    // SelectedIndex + 1 makes chain numbers 1-based, so with no selection (-1) the
                    // stored value is 0. When the checkbox is clear, the previously stored chain
                    // number is left unchanged.
                    Settings.Default.ozonesondeChainNumber = ozonesondeChainNumberComboBox.SelectedIndex + 1;
                }
                Settings.Default.multipleHygrometersAttached = multipleHygrometersCheckBox.Checked;
                if (Settings.Default.multipleHygrometersAttached)
                {
                    Settings.Default.hygrometerChainNumber = hygrometerChainNumberComboBox.SelectedIndex + 1;
                }

                // -- Calibration file-stuff
                if (Settings.Default.ozonesondeAttached)
                {
                    // The calibration-record fields are stored only with an ozonesonde attached.
                    // They are kept as trimmed text, without parsing.
                    Settings.Default.sondeInitialPreparationDate = sondeInitialPreparationDateTimePicker.Value;
                    Settings.Default.eccPumpCurrentFromTestUnit = eccPumpCurrentFromTestUnitTextBox.Text.Trim();
                    Settings.Default.eccPumpPressureFromLabel = eccPumpPressureFromLabelTextBox.Text.Trim();
                    Settings.Default.eccPumpVacuumFromLabel = eccPumpVacuumFromLabelTextBox.Text.Trim();
                    Settings.Default.backgroundCurrentBeforeExposureToO3 = backgroundCurrentBeforeExposureToO3TextBox.Text.Trim();
                    Settings.Default.timeToDropFrom4To1p5uA = timeToDropFrom4To1p5uATextBox.Text.Trim();
                    Settings.Default.backgroundCurrent10MinutesAfterO3Exposure = backgroundCurrent10MinutesAfterO3ExposureTextBox.Text.Trim();
                    Settings.Default.cathodeSolutionNumberOrDate = cathodeSolutionNumberOrDateTextBox.Text.Trim();
                    Settings.Default.ozonesondeADSystem = adSystemComboBox.Text.Trim();
                }

                // -- set enabled values on check boxes for instrument plugins and the configs
                // first, the instrument plugins -- do this to set the "per-flight" enabled/disabled settings... 
                for (int ii = 0; ii < instrumentPluginsCheckedListBox.Items.Count; ii++ )
                {
                    ((PluginBase)instrumentPluginsCheckedListBox.Items[ii]).Enabled = instrumentPluginsCheckedListBox.GetItemChecked(ii);
                }

                // next, the plugins' own config file
                foreach (PluginBase p in PluginLoader.EnabledPluginList)
                {
                    // This runs after the loop above has written each plugin's Enabled flag from
                    // the checked list, so plugins parse their panels with this dialog's choices
                    // already applied.
                    p.ParseConfigPanel();
                }

                // Save persists every Settings.Default value assigned above. Setting DialogResult
                // then closes the modal form with OK.
                Settings.Default.Save();
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // ex.ToString() includes the exception type and stack trace. DialogResult stays
                // unset, so the dialog remains open.
                MessageBox.Show(this, ex.ToString(),
                                "Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A missing file is silently ignored, and the form keeps its current values.
        /// </summary>
        private void LoadReprocessingConfig(string rawConfigFileName)
        {
            if ( File.Exists ( rawConfigFileName ))
            {
                ProgramSettings.LoadProgramSettings ( rawConfigFileName ) ;
                LoadFromSettings ( false, true, true, true ) ;
            }
        }

        /// <summary>
        /// Index 0 is the live server source and index 1 is RAW file reprocessing. Any other index
        /// changes nothing. EnableDataDisplayInitially is the value later passed to the advanced
        /// options dialog.
        /// </summary>
        private void dataSourceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (dataSourceComboBox.SelectedIndex == 0)
            {
                iMetServerAddressTextBox.Enabled = true;
                iMetServerPortTextBox.Enabled = true;
                rawFileTextBox.Enabled = false;
                rawFileButton.Enabled = false;
                EnableDataDisplayInitially = true;
            }
            else if (dataSourceComboBox.SelectedIndex == 1)
            {
                iMetServerAddressTextBox.Enabled = false;
                iMetServerPortTextBox.Enabled = false;
                rawFileTextBox.Enabled = true;
                rawFileButton.Enabled = true;
                EnableDataDisplayInitially = false;
            }
        }

        private void rawFileButton_Click(object sender, EventArgs e)
        {
            if (openRAWFileDialog.ShowDialog() == DialogResult.OK)
            {
                rawFileTextBox.Text = openRAWFileDialog.FileName;
                string configFileName;
                // The config name is the RAW path with "config" appended, so "x.raw" becomes
                // "x.rawconfig", the same pattern okButton_Click uses for outputFileRawConfig.
                configFileName = rawFileTextBox.Text + "config";
                LoadReprocessingConfig(configFileName);
                // plugins checked
                for (int ii = 0; ii < instrumentPluginsCheckedListBox.Items.Count; ii++)
                {
                    // After loading, each checkbox is set from the plugin's Enabled flag, so the
                    // list matches the reloaded configuration.
                    var plugin = ((PluginBase)instrumentPluginsCheckedListBox.Items[ii]);
                    instrumentPluginsCheckedListBox.SetItemChecked(ii, plugin.Enabled);
                }
            }
        }

        private void outputDirectoryButton_Click(object sender, EventArgs e)
        {
            if (outputDirectoryFolderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                outputDirectoryTextBox.Text = outputDirectoryFolderBrowserDialog.SelectedPath;
            }
        }

        private void bkgCorrectionCoefficientsButton_Click(object sender, EventArgs e)
        {
            
        }

        private void pumpEfficiencyCoefficientsButton_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// The handler reads stationDefaultsComboBox and indexes stationInfoList in parallel, so
        /// the two must stay in the same order.
        /// </summary>
        private void defaultsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = stationDefaultsComboBox.SelectedIndex;
            if (selectedIndex < 0)
            {
                return;
            }
            if (selectedIndex >= stationInfoList.Count)
            {
                MessageBox.Show(this, "Invalid station defaults selection", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ;
            }
            StationInfo s = stationInfoList[selectedIndex];
            stationNameTextBox.Text = s.name;
            stationNameAbbreviationTextBox.Text = s.abbreviation;
            // Values at or below -99999 mean "not set" and show as an empty box. Coordinates keep
            // five decimals, so 40.1234567 shows as 40.12346.
            stationLatitudeTextBox.Text = s.latitude > -99999 ? String.Format("{0:0.00000}", s.latitude) : "";
            stationLongitudeTextBox.Text = s.longitude > -99999 ? String.Format("{0:0.00000}", s.longitude) : "";
            stationAltitudeTextBox.Text = s.altitude > -99999 ? String.Format("{0:0.00}", s.altitude) : "";
            // Pressure, temperature and humidity are left alone while the first-packet option is
            // on, because those boxes are disabled then.
            if (!useFirstRadiosondePacketCheckBox.Checked)
            {
                stationPressureTextBox.Text = s.pressure > -99999 ? String.Format("{0:0.00}", s.pressure) : "";
                stationTemperatureTextBox.Text = s.temperature > -99999 ? String.Format("{0:0.00}", s.temperature) : "";
                stationHumidityTextBox.Text = s.humidity > -99999 ? String.Format("{0:0.00}", s.humidity) : "";
            }

            // The "0." format rounds to a whole number, so 1234.6 shows as 1235.
            stationLandingAltitudeTextBox.Text = s.landingAltitude > -99999 ? String.Format("{0:0.}", s.landingAltitude) : "";

            // always empty these out
            stationWindSpeedTextBox.Text = "";
            // Wind values are cleared on every selection so that an earlier station's wind is not
            // carried over.
            stationWindDirTextBox.Text = "";
        }

        private void stationDefaultsComboBox_Leave(object sender, EventArgs e)
        {
            // Restores the prompt text after focus leaves, so the box acts as an action picker
            // rather than showing the last choice.
            stationDefaultsComboBox.Text = "Load Default Station Settings...";
        }

        private void factoryDefaultsButton_Click(object sender, EventArgs e)
        {
            // Reset restores every setting to its default value, and LoadFromSettings then
            // refreshes the form from those values.
            Settings.Default.Reset ( ) ;
            LoadFromSettings(true, false, false, false);
        }

        private void ozoneSolutionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = ozoneSolutionComboBox.SelectedIndex;
            if (selectedIndex < 0)
            {
                return;
            }
            // The bounds check uses ozonesondeSolutionInfoList, while the value comes from
            // SelectedItem, so the combo items and the list must correspond. Only the description
            // is copied, into the box that okButton_Click reads.
            if (selectedIndex >= ozonesondeSolutionInfoList.Count)
            {
                MessageBox.Show(this, "Invalid solution selection", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            OzonesondeSolutionInfo o = (OzonesondeSolutionInfo)ozoneSolutionComboBox.SelectedItem;
            ozoneSolutionTextBox.Text = o.description;
        }

        private void ozonesondeAttachecCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            bool enabledValue = ozonesondeAttachecCheckBox.Checked;
            SetOzonesondeFieldsEnabled(enabledValue);
        }

        /// <summary>
        /// This list of controls should match the ozone fields that okButton_Click reads inside its
        /// ozonesondeAttached branch.
        /// </summary>
        private void SetOzonesondeFieldsEnabled(bool enabledValue)
        {
            ozoneSeriaNumberTextBox.Enabled = enabledValue;
            ozoneCellBackgroundTextBox.Enabled = enabledValue;
            ozonePumpFlowrateTextBox.Enabled = enabledValue;
            ozoneRHFlowrateCorrectionTextBox.Enabled = enabledValue;
            pumpEfficiencyCorrectionComboBox.Enabled = enabledValue;
            ozoneLabTemperatureTextBox.Enabled = enabledValue;
            ozoneLabHumidityTextBox.Enabled = enabledValue;
            ozoneSolutionTextBox.Enabled = enabledValue;
            ozoneSolutionComboBox.Enabled = enabledValue;
            ozoneSolutionVolumeTextBox.Enabled = enabledValue;
            pumpTempDuringFlowrateMeasTextBox.Enabled = enabledValue;
            samplingHumidityDuringFlowrateMeasTextBox.Enabled = enabledValue;
            labPressureDuringFlowrateMeasTextBox.Enabled = enabledValue;
            gruanOzoneGroupBox.Enabled = enabledValue ;
        }

        private void hygrometerAttachedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            bool enabledValue = hygrometerAttachedCheckBox.Checked;
            SetHygrometerFieldsEnabled(enabledValue);
        }

        private void SetHygrometerFieldsEnabled(bool enabledValue)
        {
            hygroMirrorNumberComboBox.Enabled = enabledValue;
            hygroIgnoreCalibrationPacketsCheckBox.Enabled = enabledValue;
        }

        private void multipleOzonesondesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // "any" is display text only. okButton_Click reads the chain SelectedIndex only while
            // the checkbox is checked.
            multipleOzonesondesPanel.Enabled = multipleOzonesondesCheckBox.Checked;
            if (!multipleOzonesondesCheckBox.Checked)
            {
                ozonesondeChainNumberComboBox.Text = "any";
            }
        }

        private void multipleHygrometersCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            multipleHygrometersPanel.Enabled = multipleHygrometersCheckBox.Checked;
            if (!multipleHygrometersCheckBox.Checked)
            {
                hygrometerChainNumberComboBox.Text = "any";
            }
        }

        private void pumpEfficiencyCorrectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ProgramSettings.PumpEfficiencyCorrection pec = (ProgramSettings.PumpEfficiencyCorrection) pumpEfficiencyCorrectionComboBox.SelectedItem;
            // SelectedItem can be null when the selection is cleared, and the null check skips
            // that case. Otherwise the description replaces the previous text.
            if (pec != null)
            {
                pumpEfficiencyCorrectionRichTextBox.Clear();
                pumpEfficiencyCorrectionRichTextBox.AppendText(pec.Description);
            }
        }

        private void advancedOptionsButton_Click(object sender, EventArgs e)
        {
            using AdvancedConfigOptionsDialog aDialog = new AdvancedConfigOptionsDialog ( ForceInitialLaunchDetect, EnableDataDisplayInitially, UseSurfacePressureForGeopotInit ) ;
            // The using declaration disposes the dialog when the method ends. The three flags are
            // copied back only when the user presses OK.
            if (aDialog.ShowDialog ( ) == DialogResult.OK )
            {
                ForceInitialLaunchDetect = aDialog.ForceInitialLaunchDetect ;
                EnableDataDisplayInitially = aDialog.EnableDataDisplayInitially ;
                UseSurfacePressureForGeopotInit = aDialog.UseSurfacePressureForGeopotInit ;
            }
        }

        private void useFirstRadiosondePacketCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // gray out station pressure, station temp and station humidity
            // the information will be pulled in from the first data packet when it comes in (if sonde has started)
            // or shortly after it starts...
            stationPressureTextBox.Enabled = !useFirstRadiosondePacketCheckBox.Checked;
            // Pressure, temperature and humidity are disabled together. okButton_Click skips
            // parsing them and stores NaN while this box is checked.
            stationTemperatureTextBox.Enabled = !useFirstRadiosondePacketCheckBox.Checked;
            stationHumidityTextBox.Enabled = !useFirstRadiosondePacketCheckBox.Checked;
            useFirstRadiosondePacketWarningTextBox.Visible = useFirstRadiosondePacketCheckBox.Checked;            
        }

        private void instrumentPluginsCheckedListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only one plugin's configuration panel is shown at a time. Its controls replace
            // whatever the panel held before.
            if (instrumentPluginsCheckedListBox.SelectedIndex >= 0 && instrumentPluginsCheckedListBox.SelectedItem != null)
            {
                PluginBase plugin = (PluginBase)instrumentPluginsCheckedListBox.SelectedItem;
                instrumentPluginsConfigPanel.Controls.Clear();
                instrumentPluginsConfigPanel.Controls.Add(plugin.GetConfigPanel());
                pluginDescriptionRichTextBox.Text = plugin.InstrumentDescription;
            }
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {

            // some funky stuff to force a click on the first plugin so the description
            // appears (it happens on this event because the tab has been fully initialized
            // by this point and if it's the other tab, we won't have to worry about
            // selecting something later...
            if (tabControl1.SelectedIndex >= 0 && tabControl1.SelectedTab.Text == "Other" && instrumentPluginsCheckedListBox.Items.Count > 0)
            {
                // Setting SelectedIndex raises
                // instrumentPluginsCheckedListBox_SelectedIndexChanged, which loads the first
                // plugin's panel and description. The tab is recognised by its caption text
                // "Other".
                instrumentPluginsCheckedListBox.SelectedIndex = 0 ;
            }
        }

        private void ozoneSolutionComboBox_Leave(object sender, EventArgs e)
        {
            ozoneSolutionComboBox.Text = "Load Default Solution...";
        }

        private void calculateFlowrateButton_Click(object sender, EventArgs e)
        {
            try
            {
                // =====================================================
                // code to calculate a new Air Pump RH correction
                // This now also accounts for the effect that 
                // the expansion/compression of the air within the pump
                // has on the flowrate. 

                // User needs to input sampling chamber air temperature, humidity, and
                // lab temperature and baro pressure values that are recorded during 
                // flowrate measurements for this to work. If flowrate measurement
                // conditions were not recorded, calculation will not be accurate. 
                // =====================================================
                double pumpTemperature_K = double.Parse(pumpTempDuringFlowrateMeasTextBox.Text) + 273.15;
                // Temperatures are converted to kelvin for the ratio below. The Celsius lab
                // temperature is still needed for the vapor pressure call.
                double labTemperature_C = double.Parse(ozoneLabTemperatureTextBox.Text);
                double labTemperature_K = labTemperature_C + 273.15;
                double samplingHumidity_percent = double.Parse(samplingHumidityDuringFlowrateMeasTextBox.Text);
                double labPressure_hPa = double.Parse(labPressureDuringFlowrateMeasTextBox.Text);

                // calculate Temperature correction 
                double temperatureCorrection = (pumpTemperature_K - labTemperature_K) / labTemperature_K;

                // calculate the vapor pressure of water at the lab temp
                double labVaporPressure_hPa = ExtraCalculations.VaporPressLiquid(labTemperature_C);

                // calculate the relative humidity correction
                double humidityCorrection = (1.0 - samplingHumidity_percent / 100.0) * (labVaporPressure_hPa / labPressure_hPa);

                // New RH Correction
                double calculatedRHCorrection = (100.0 - (1.0 + temperatureCorrection - humidityCorrection) * 100.0);

                // With the numbers above, 100 - (1 + 0.0341 - 0.0117) * 100 = -2.24, shown with
                // two decimals. okButton_Click later parses this text as
                // ozoneRHFlowrateCorrection.
                ozoneRHFlowrateCorrectionTextBox.Text = String.Format("{0:0.00}", calculatedRHCorrection); 
            }
            catch (Exception ex)
            {
                // Only ex.Message is shown here, unlike the full stack trace in okButton_Click.
                // The existing correction text is left unchanged.
                MessageBox.Show(this, "Error parsing flowrate conditions for calculation of correction: " + ex.Message,
                    "Flowrate correction calc error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// This shared handler casts sender to TextBox, so it can only be attached to TextBox
        /// controls. Text that is only whitespace counts as empty and turns the box red.
        /// </summary>
        private void TextBoxChangeRedWhenEmpty(object sender, EventArgs e)
        {
            TextBox boxSender = ( TextBox )  sender ;
            const string EMPTY_STRING = "" ;
            if (boxSender.Text.Trim() ==EMPTY_STRING )
            {
                boxSender.BackColor = Color.Red ;
            }
            else
            {
                boxSender.BackColor = SystemColors.Window;
            }
        }
    }
}
