/*
 * Fills the configuration form's controls from the saved application settings, and separately
 * checks whether a folder accepts a test file. LoadFromSettings reads each setting in turn and
 * replaces unusable saved values with fallbacks; only the prediction ceiling and a padded mirror
 * number are written back into the settings object. Its four flags choose whether the data source,
 * mirror calibration, flight notes and multi-instrument chain settings are restored or reset. The
 * calibration and pump-efficiency lists must already be populated, because their positions become
 * combo box indexes and an unmatched pump-efficiency name throws.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Ports;

namespace SkySonde_Client
{
    public partial class ConfigForm : Form
    {
        /// <summary>
        /// Flags set to false reset rather than restore their part: the data source selection is
        /// left as it is, the notes box is emptied, the mirror combo shows a prompt with nothing
        /// selected, and both multiple-instrument boxes are unchecked.
        /// </summary>
        private void LoadFromSettings(bool setDataSource, bool setMirrorNumber, bool setNotes, bool setMultiple)
        {
            ForceInitialLaunchDetect = false;
            // Read before the data source block below can change the index, so this reflects the
            // combo's selection as it stood when the method was entered, not the restored one.
            EnableDataDisplayInitially = (dataSourceComboBox.SelectedIndex == 0);
            UseSurfacePressureForGeopotInit = false;
            if (setDataSource)
            {
                // Substring match: any saved text containing this phrase selects index 0, and
                // everything else, including an empty string, selects index 1.
                if (Properties.Settings.Default.dataSource.Contains("SkySonde Server"))
                {
                    dataSourceComboBox.SelectedIndex = 0;
                }
                else
                {
                    dataSourceComboBox.SelectedIndex = 1;
                }
            }

            iMetServerAddressTextBox.Text = Properties.Settings.Default.serverAddress;
            iMetServerPortTextBox.Text = Properties.Settings.Default.serverPort.ToString();

            string radiosondeType = Properties.Settings.Default.radiosondeType;
            // Only these three exact, case-sensitive names are accepted; any other value triggers
            // the warning and falls back to "iMet-1" on the form only, leaving the saved setting
            // unchanged.
            if ((radiosondeType != "iMet-1") && (radiosondeType != "iMet-4") && (radiosondeType != "iMet-54"))
            {
                System.Windows.Forms.MessageBox.Show(this, "Warning, invalid radiosonde type saved in program settings: " + radiosondeType + ", loading default", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                radiosondeType = "iMet-1";
            }
            radiosondeTypeComboBox.Text = radiosondeType;

            iMetSerialNumberTextBox.Text = Properties.Settings.Default.iMetSerialNumber;

            System.IO.DirectoryInfo outputFolderDI = new System.IO.DirectoryInfo(Properties.Settings.Default.outputDirectory);
            // The lowercased full path is tested, so "C:\SkySonde Data\2020" matches the first
            // check and is replaced. A path containing "unassigned" anywhere, or a folder that
            // does not exist, is also redirected to "SkySonde Data" under the user's personal
            // documents folder.
            if (outputFolderDI.FullName.ToLower().Contains("c:\\skysonde data") || outputFolderDI.FullName.ToLower().Contains("unassigned") || !outputFolderDI.Exists)
            {
                string defaultMyDocsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                outputFolderDI = new System.IO.DirectoryInfo(defaultMyDocsPath + System.IO.Path.DirectorySeparatorChar + "SkySonde Data");
                if (!outputFolderDI.Exists)
                {
                    outputFolderDI.Create();
                }
            }
            // Only the text box gets the resolved folder; the saved outputDirectory setting keeps
            // its old value.
            outputDirectoryTextBox.Text = outputFolderDI.FullName;

            balloonCompatibleFlightNameTextBox.Text = Properties.Settings.Default.balloonProFlightName;

            enableGPSNMEAOutputCheckBox.Checked = Properties.Settings.Default.enableGPSOutput;
            gpsNMEAOutputPortComboBox.Text = Properties.Settings.Default.gpsOutputPort;

            // The checks run in order and the first substring match wins; if none matches, the
            // combo keeps whatever selection it already had.
            if (Properties.Settings.Default.pressureAltitudeDataSource.Contains("iMet Radiosonde"))
            {
                pressureAltitudeSourceComboBox.SelectedIndex = 0;
            }
            else if (Properties.Settings.Default.pressureAltitudeDataSource.Contains("GPS"))
            {
                pressureAltitudeSourceComboBox.SelectedIndex = 1;
            }
            else if (Properties.Settings.Default.pressureAltitudeDataSource.Contains("Intersema on Hygrometer"))
            {
                pressureAltitudeSourceComboBox.SelectedIndex = 2;
            }

            // Exact, case-sensitive comparison; any other value, such as "helium", clears the
            // selection with -1.
            if (Properties.Settings.Default.balloonFillGas == "Helium")
            {
                balloonFillGasComboBox.SelectedIndex = 0;
            }
            else if (Properties.Settings.Default.balloonFillGas == "Hydrogen")
            {
                balloonFillGasComboBox.SelectedIndex = 1;
            }
            else
            {
                balloonFillGasComboBox.SelectedIndex = -1;
            }

            balloonTypeComboBox.Text = Properties.Settings.Default.balloonType;
            balloonWeightTextBox.Text = Properties.Settings.Default.balloonWeight;
            otherWeightWhileFillingTextBox.Text = Properties.Settings.Default.balloonOtherWeightWhileFilling;
            payloadWeightTextBox.Text = Properties.Settings.Default.balloonPayloadWeight;
            fillingPayoffWeightTextBox.Text = Properties.Settings.Default.balloonFillingPayoffWeight;
            liftPercentageTextBox.Text = Properties.Settings.Default.balloonLiftPercentage;
            unwinderLengthComboBox.Text = Properties.Settings.Default.balloonUnwinderLength;
            parachuteTypeComboBox.Text = Properties.Settings.Default.balloonParachuteType;
            // The handler is detached so that setting Text here does not run it. It is reattached
            // below, after the ceiling default may have been written.
            riseRatesForPredictionComboBox.SelectedIndexChanged -= this.riseRatesForPredictionComboBox_SelectedIndexChanged;
            // Trim makes a whitespace-only setting count as empty, so it also gets the default
            // chosen from hygrometerAttached.
            if (Properties.Settings.Default.riseRatesForPrediction.Trim() != "")
            {
                riseRatesForPredictionComboBox.Text = Properties.Settings.Default.riseRatesForPrediction;
            }
            else
            {
                if (Properties.Settings.Default.hygrometerAttached)
                {
                    riseRatesForPredictionComboBox.Text = "Valved Balloon";
                    // The ceiling default is written only when no rise-rate choice is saved. It
                    // goes into the saved settings, not just the form, and is then shown by the
                    // block below.
                    Properties.Settings.Default.balloonCeilingForPrediction = 28000.0;
                }
                else
                {
                    riseRatesForPredictionComboBox.Text = "Bursting Balloon, Fast";
                    Properties.Settings.Default.balloonCeilingForPrediction = 32000.0;
                }
            }
            riseRatesForPredictionComboBox.SelectedIndexChanged += this.riseRatesForPredictionComboBox_SelectedIndexChanged;
            // Values at or below -99999 mark an unset ceiling and show an empty box. Otherwise
            // "{0:0.}" rounds to a whole number, so 28000.0 shows "28000" and 31999.6 shows
            // "32000".
            if (Properties.Settings.Default.balloonCeilingForPrediction <= -99999)
            {
                balloonCeilingForPredictionTextBox.Text = "";
            }
            else
            {
                balloonCeilingForPredictionTextBox.Text = string.Format("{0:0.}", Properties.Settings.Default.balloonCeilingForPrediction);
            }
            if (setNotes)
            {
                notesAboutTheFlightRichTextBox.Text = Properties.Settings.Default.notesAboutTheFlight;
            }
            else
            {
                notesAboutTheFlightRichTextBox.Text = "";
            }
            stationNameTextBox.Text = Properties.Settings.Default.stationName;
            stationNameAbbreviationTextBox.Text = Properties.Settings.Default.stationNameAbbreviation;
            // The same -99999 sentinel marks unset coordinates; set values get eight decimals, so
            // 40.5 shows "40.50000000".
            if (Properties.Settings.Default.stationLatitude <= -99999)
            {
                stationLatitudeTextBox.Text = "";
            }
            else
            {
                stationLatitudeTextBox.Text = string.Format("{0:f8}", Properties.Settings.Default.stationLatitude);
            }
            if (Properties.Settings.Default.stationLongitude <= -99999)
            {
                stationLongitudeTextBox.Text = "";
            }
            else
            {
                stationLongitudeTextBox.Text = string.Format("{0:f8}", Properties.Settings.Default.stationLongitude);
            }
            if (Properties.Settings.Default.stationAltitude <= -99999)
            {
                stationAltitudeTextBox.Text = "";
            }
            else
            {
                stationAltitudeTextBox.Text = string.Format("{0:f2}", Properties.Settings.Default.stationAltitude);
            }

            // NaN also counts as unset here. A comparison with NaN is always false, so without the
            // IsNaN check a NaN pressure would pass the sentinel test and be shown as "NaN".
            if (Double.IsNaN(Properties.Settings.Default.stationPressure) || (Properties.Settings.Default.stationPressure <= -99999))
            {
                stationPressureTextBox.Text = "";
            }
            else
            {
                stationPressureTextBox.Text = string.Format("{0:f2}", Properties.Settings.Default.stationPressure);
            }
            if (Double.IsNaN(Properties.Settings.Default.stationTemperature) || (Properties.Settings.Default.stationTemperature <= -99999))
            {
                stationTemperatureTextBox.Text = "";
            }
            else
            {
                stationTemperatureTextBox.Text = string.Format("{0:f3}", Properties.Settings.Default.stationTemperature);
            }
            if (Double.IsNaN(Properties.Settings.Default.stationHumidity) || (Properties.Settings.Default.stationHumidity <= -99999))
            {
                stationHumidityTextBox.Text = "";
            }
            else
            {
                stationHumidityTextBox.Text = string.Format("{0:f3}", Properties.Settings.Default.stationHumidity);
            }

            if (Properties.Settings.Default.stationLandingAltitude <= -99999)
            {
                stationLandingAltitudeTextBox.Text = "";
            }
            else
            {
                // Landing altitude is rounded to whole units, unlike the station altitude above,
                // which keeps two decimals.
                stationLandingAltitudeTextBox.Text = string.Format("{0:0.}", Properties.Settings.Default.stationLandingAltitude);
            }
            stationWindSpeedTextBox.Text = Properties.Settings.Default.stationWindSpeed;
            stationWindDirTextBox.Text = Properties.Settings.Default.stationWindDirection;

            useFirstRadiosondePacketCheckBox.Checked = Properties.Settings.Default.useFirstRadiosondePacketForStationInfo;
            ozonesondeAttachecCheckBox.Checked = Properties.Settings.Default.ozonesondeAttached;
            // The enabled state of the ozonesonde fields is taken straight from the saved flag,
            // the same value the checkbox was just given.
            SetOzonesondeFieldsEnabled(Properties.Settings.Default.ozonesondeAttached);

            ozoneSeriaNumberTextBox.Text = Properties.Settings.Default.ozoneSerialNumber;

            // These ozone values are formatted with three decimals and have no sentinel check, so
            // whatever number is saved is shown as it is.
            ozoneCellBackgroundTextBox.Text = string.Format("{0:f3}", Properties.Settings.Default.ozoneCellBackground);

            ozonePumpFlowrateTextBox.Text = string.Format("{0:f3}", Properties.Settings.Default.ozonePumpFlowrate);

            ozoneRHFlowrateCorrectionTextBox.Text = string.Format("{0:f3}", Properties.Settings.Default.ozoneRHFlowrateCorrection);

            ozoneSolutionVolumeTextBox.Text = Properties.Settings.Default.ozoneSolutionVolume;

            string pumpEffSearchStr = Properties.Settings.Default.pumpEfficiencyCorrection;
            // FindIndex compares names exactly and returns -1 when no entry matches. The exception
            // then leaves every control below this point unfilled.
            int pumpEffIndex = programSettings.PumpEffCorrectionList.FindIndex(p => p.Name == pumpEffSearchStr);
            if ((pumpEffIndex < 0) || (pumpEffIndex >= programSettings.PumpEffCorrectionList.Count))
            {
                throw new Exception("Could not find pump efficiency correction " + pumpEffSearchStr);
            }
            pumpEfficiencyCorrectionComboBox.SelectedIndex = pumpEffIndex;
            // The description box is cleared before the text is appended, so it shows only the
            // entry that matches the selected index.
            pumpEfficiencyCorrectionRichTextBox.Clear();
            pumpEfficiencyCorrectionRichTextBox.AppendText(programSettings.PumpEffCorrectionList[pumpEffIndex].Description);

            ozoneLabTemperatureTextBox.Text = string.Format("{0:f3}", Properties.Settings.Default.ozoneLabTemperature);


            ozoneLabHumidityTextBox.Text = string.Format("{0:f3}", Properties.Settings.Default.ozoneLabHumidity);

            pumpTempDuringFlowrateMeasTextBox.Text = Properties.Settings.Default.pumpTempDuringFlowrateMeas;
            samplingHumidityDuringFlowrateMeasTextBox.Text = Properties.Settings.Default.samplingHumidityDuringFlowrateMeas;
            labPressureDuringFlowrateMeasTextBox.Text = Properties.Settings.Default.labPressureDuringFlowrateMeas;
            
            ozoneSolutionTextBox.Text = Properties.Settings.Default.ozoneSolution;

            hygrometerAttachedCheckBox.Checked = Properties.Settings.Default.hygrometerAttached;
            SetHygrometerFieldsEnabled(Properties.Settings.Default.hygrometerAttached);

            // The items are rebuilt from the calibration list on each call. This keeps each combo
            // index equal to its position in CalibrationList, which the FindIndex result below
            // relies on.
            hygroMirrorNumberComboBox.Items.Clear();
            hygroMirrorNumberComboBox.Items.AddRange(thermistorCalibrations.CalibrationList.ToArray());

            if (setMirrorNumber)
            {
                // A three-character number gets a leading zero and is written back to the
                // settings, so "123" becomes "0123" before the exact search against
                // ThermistorNumber.
                if (Properties.Settings.Default.hygroMirrorNumber.Length == 3)
                {
                    Properties.Settings.Default.hygroMirrorNumber = "0" + Properties.Settings.Default.hygroMirrorNumber;
                }
                int hmSearchIndex = thermistorCalibrations.CalibrationList.FindIndex(x => x.ThermistorNumber == Properties.Settings.Default.hygroMirrorNumber);
                // When no calibration matches, nothing is selected and the ignore-calibration box
                // is unchecked rather than restored from its saved value.
                if (hmSearchIndex >= 0)
                {
                    hygroMirrorNumberComboBox.SelectedIndex = hmSearchIndex;
                    hygroIgnoreCalibrationPacketsCheckBox.Checked = Properties.Settings.Default.hygroIgnoreCalibrationPackets;

                }
                else
                {
                    hygroMirrorNumberComboBox.SelectedIndex = -1;
                    hygroIgnoreCalibrationPacketsCheckBox.Checked = false;
                }
            }
            else
            {
                hygroMirrorNumberComboBox.SelectedIndex = -1;
                // With nothing selected, the prompt text stays in the combo's edit field until the
                // user picks a calibration.
                hygroMirrorNumberComboBox.Text = "Select a Mirror Calibration...";
                hygroIgnoreCalibrationPacketsCheckBox.Checked = false;
            }

            if (setMultiple)
            {
                multipleOzonesondesCheckBox.Checked = Properties.Settings.Default.multipleOzonesondesAttached;
                if (Properties.Settings.Default.multipleOzonesondesAttached)
                {
                    // Chain numbers are saved 1-based and the combo is 0-based, so chain 1 selects
                    // index 0; a saved 0 gives -1, which clears the selection. A chain number is
                    // applied only when its multiple flag is set.
                    ozonesondeChainNumberComboBox.SelectedIndex = Properties.Settings.Default.ozonesondeChainNumber - 1;
                }
                multipleHygrometersCheckBox.Checked = Properties.Settings.Default.multipleHygrometersAttached;
                if (Properties.Settings.Default.multipleHygrometersAttached)
                {
                    hygrometerChainNumberComboBox.SelectedIndex = Properties.Settings.Default.hygrometerChainNumber - 1;
                }
            }
            else
            {
                multipleOzonesondesCheckBox.Checked = false;
                multipleHygrometersCheckBox.Checked = false;
            }
            // The preparation and pump test fields are loaded only when an ozonesonde is attached;
            // otherwise they keep whatever text they already hold.
            if (Properties.Settings.Default.ozonesondeAttached)
            {
                DateTime savedPreparationDate = Properties.Settings.Default.sondeInitialPreparationDate;
                // Dates before 1980 are replaced with 1 January 1980, so an unset DateTime (year
                // 1), which is below the picker's minimum date, is never assigned.
                if (savedPreparationDate.Year < 1980)
                {
                    savedPreparationDate = new DateTime(1980, 1, 1);
                }
                sondeInitialPreparationDateTimePicker.Value = savedPreparationDate;
                eccPumpCurrentFromTestUnitTextBox.Text = Properties.Settings.Default.eccPumpCurrentFromTestUnit;
                eccPumpPressureFromLabelTextBox.Text = Properties.Settings.Default.eccPumpPressureFromLabel;
                eccPumpVacuumFromLabelTextBox.Text = Properties.Settings.Default.eccPumpVacuumFromLabel;
                backgroundCurrentBeforeExposureToO3TextBox.Text = Properties.Settings.Default.backgroundCurrentBeforeExposureToO3;
                timeToDropFrom4To1p5uATextBox.Text = Properties.Settings.Default.timeToDropFrom4To1p5uA;
                backgroundCurrent10MinutesAfterO3ExposureTextBox.Text = Properties.Settings.Default.backgroundCurrent10MinutesAfterO3Exposure;
                cathodeSolutionNumberOrDateTextBox.Text = Properties.Settings.Default.cathodeSolutionNumberOrDate;
                adSystemComboBox.Text = Properties.Settings.Default.ozonesondeADSystem;
            }
        }

        /// <summary>
        /// Returns true only if the folder's access control (on Windows) can be read and a test file can be
        /// created and then deleted. Any exception along the way gives false. An existing file with
        /// the test name is truncated and removed.
        /// </summary>
        private bool HasWriteAccessToFolder(string folderPath)
        {
            try
            {
                // Attempt to get a list of security permissions from the folder. 
                // This will raise an exception if the path is read only or do not have access to view the permissions. 
                // Access control lists exist only on Windows; elsewhere the test file below decides.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    System.IO.Directory.GetAccessControl(folderPath);
                // A separator is added only when missing, so "D:\Data" becomes "D:\Data\" and
                // "D:\Data\" is left alone before the file name is appended.
                string perturbedFolderPath = folderPath;
                if (!perturbedFolderPath.EndsWith("" + System.IO.Path.DirectorySeparatorChar))
                {
                    perturbedFolderPath += System.IO.Path.DirectorySeparatorChar;
                }
                System.IO.StreamWriter sw = new System.IO.StreamWriter(new System.IO.FileStream(perturbedFolderPath + "skysonde_test_write_file.txt", System.IO.FileMode.Create, System.IO.FileAccess.Write));
                // The writer is closed before the delete so that the file is no longer held open;
                // on Windows an open handle would make Delete fail and the method return false.
                sw.Close();
                System.IO.File.Delete(perturbedFolderPath + "skysonde_test_write_file.txt");
                return true;
            }
            catch (Exception)
            {
                // Any failure here, including a null, malformed or missing path, a denied
                // access-control read or a failed create or delete, is reported the same way as
                // false.
                return false;
            }
        }
    }
}
