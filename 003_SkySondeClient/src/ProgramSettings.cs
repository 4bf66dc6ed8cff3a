/*
 * Loads pump efficiency correction definitions from pumpEff.xml when constructed, then reads and
 * writes rawconfig XML files that mirror Properties.Settings.Default. Construction fills
 * pumpEffCorrectionList, and LoadProgramSettings depends on that list. LoadProgramSettings copies
 * each rawconfig tag into the application settings, matches the chosen correction name against the
 * list to build the active PumpEff object, saves the settings, and then passes the file path to
 * every loaded plugin. SaveProgramSettings goes the other way: it writes the current settings as
 * flat children of one settings root and lets each enabled plugin append its own elements.
 * Required tags go through a lookup that throws, while optional tags go through a lookup that
 * reports absence so the caller can choose a default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using SkySonde_Client.PumpEfficiency;

namespace SkySonde_Client
{
    /** <summary>
     * This class contains the program settings.
     * </summary>
     */
    public class ProgramSettings
    {
        /// <summary>
        /// Active correction model. It stays null until LoadProgramSettings resolves a name or a
        /// caller assigns PumpEff, and its concrete class is chosen by IsCubicPoly of the matched
        /// list entry.
        /// </summary>
        private PumpEfficiency.PumpEfficiency pumpEff;

        /// <summary>
        /// Exposes the loaded definitions, in the order their pumpEffCorrection elements appear in
        /// pumpEff.xml.
        /// </summary>
        public List<PumpEfficiencyCorrection> PumpEffCorrectionList
        {
            // Returns the live list rather than a copy, so callers that add or remove entries
            // change what LoadProgramSettings can match by name.
            get { return pumpEffCorrectionList; }
        }

        /// <summary>
        /// Assigning here bypasses the name lookup, so the model need not match
        /// Properties.Settings.Default.pumpEfficiencyCorrection until the next LoadProgramSettings
        /// replaces it.
        /// </summary>
        public PumpEfficiency.PumpEfficiency PumpEff
        {
            get { return pumpEff; }
            set { pumpEff = value; }
        }

        /// <summary>
        /// The field initializer runs before the constructor body, so the list already exists when
        /// LoadXMLPumpEfficiencyCorrections adds to it. Duplicate names are kept, and lookups use
        /// the first.
        /// </summary>
        private List<PumpEfficiencyCorrection> pumpEffCorrectionList = new List<PumpEfficiencyCorrection>();

        /**<summary>
        * This class stores the variables for a pump efficiency correction. Either it's a cubic polynomial or a list of pressure-correction pairs
        */
        public class PumpEfficiencyCorrection
        {
            /// <summary>
            /// This is the key LoadProgramSettings compares with the pumpEfficiencyCorrection
            /// setting. The match is exact and case-sensitive, and the earliest entry with the name
            /// wins.
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// Passed along to the model constructors. The two parameterised constructors leave it
            /// null, while the parameterless one sets it to "".
            /// </summary>
            public string Description { get; set; }
            // True if Cubic Polynomial (i.e. SkySonde default)
            // False if it is a list of pressure-correction pairs (i.e. Komhyr)
            public bool IsCubicPoly { get; set; }
            // Only used if isCubicPoly is True
            public double PC0 { get; set; }
            /// <summary>
            /// PC0 through PC3 are handed in that order to CubicCoeffPumpEfficiency. A coefficient
            /// tag missing from pumpEff.xml leaves its zero default.
            /// </summary>
            public double PC1 { get; set; }
            public double PC2 { get; set; }
            public double PC3 { get; set; }
            // Only used if isCubicPoly is False
            public List<double> Pressures { get; set; }
            /// <summary>
            /// When IsCubicPoly is false, this must hold as many values as Pressures, and element i
            /// belongs with Pressures[i]. The XML loader checks the counts after reading all
            /// children.
            /// </summary>
            public List<double> Corrections { get; set; }

            /// <summary>
            /// Starting state for the XML loader: a cubic entry with zero coefficients and null
            /// lists, so a pumpEffCorrection element without a type child is treated as cubic.
            /// </summary>
            public PumpEfficiencyCorrection()
            {
                // Empty rather than null, so entries whose XML lacks a name or description hold ""
                // there.
                this.Name = "";
                this.Description = "";
                this.IsCubicPoly = true;
                this.PC0 = 0;
                this.PC1 = 0;
                this.PC2 = 0;
                this.PC3 = 0;
                this.Pressures = null;
                this.Corrections = null;
            }

            /// <summary>
            /// Builds a cubic entry directly. Description, Pressures and Corrections are left null.
            /// </summary>
            public PumpEfficiencyCorrection(string name, double pc0, double pc1, double pc2, double pc3)
            {
                this.Name = name;
                this.IsCubicPoly = true;
                this.PC0 = pc0;
                this.PC1 = pc1;
                this.PC2 = pc2;
                this.PC3 = pc3;
            }

            /// <summary>
            /// Builds a pairs entry from the given list references. The coefficients stay 0 and
            /// Description stays null. Equal list lengths are not checked here; only the XML loader
            /// checks them.
            /// </summary>
            public PumpEfficiencyCorrection(string name, List<double> pressures, List<double> corrections)
            {
                this.Name = name;
                this.IsCubicPoly = false;
                this.Pressures = pressures;
                this.Corrections = corrections;
            }

            /// <summary>
            /// The name is the text shown wherever an entry is converted to a string.
            /// </summary>
            public override string ToString()
            {
                return this.Name;
            }
        }

        /** <summary>
         * Default constructor
         * </summary>
         */
        public ProgramSettings()
        {
            /*Load the pumpEff.xml file to prepare the pump efficiency corrections*/
            LoadXMLPumpEfficiencyCorrections();
        }

        /**<summary>
         * This function loads the pumpEff.xml file
         * </summary>
         */
        private void LoadXMLPumpEfficiencyCorrections()
        {
            // Only commas separate values. Spaces around numbers survive the split, but
            // Double.Parse accepts leading and trailing white space by default.
            char[] delimiterCharSet = {','};
            XmlDocument xmlDoc = new XmlDocument();
            // The path is relative, so pumpEff.xml is looked up in the process's current
            // directory. FileMode.Open throws if the file is missing, which makes the
            // ProgramSettings constructor fail.
            using var fileStream = new FileStream(@"pumpEff.xml", FileMode.Open, FileAccess.Read);
            xmlDoc.Load(fileStream);
            // GetElementsByTagName finds pumpEffCorrection elements at any depth, in document
            // order, and each one produces exactly one list entry.
            foreach (XmlNode pumpEffCorrectionNode in xmlDoc.GetElementsByTagName("pumpEffCorrection"))
            {
                /*Create the new pump efficiency correction structure*/
                PumpEfficiencyCorrection pumpEffCorrection = new PumpEfficiencyCorrection();

                // Child elements may come in any order. Unrecognized names are skipped, and a
                // repeated recognized name overwrites the earlier value.
                foreach (XmlNode pumpEffCorrectionChildNode in pumpEffCorrectionNode.ChildNodes)
                {
                    /*Get the variables stored in this node*/
                    if (pumpEffCorrectionChildNode.Name == "name")
                    {
                        // Every recognized child must contain text, because FirstChild is read
                        // directly. Its Value is used as is, without trimming.
                        pumpEffCorrection.Name = pumpEffCorrectionChildNode.FirstChild.Value;
                    }
                    else if (pumpEffCorrectionChildNode.Name == "description")
                    {
                        // Left as "" from the parameterless constructor when the element is
                        // absent.
                        pumpEffCorrection.Description = pumpEffCorrectionChildNode.FirstChild.Value;
                    }
                    else if (pumpEffCorrectionChildNode.Name == "type")
                    {
                        /*This is either Cubic Polynomial or Pressure-Correction Pair List*/
                        string pumpEffCorrectionType = pumpEffCorrectionChildNode.FirstChild.Value;
                        // The type strings must match exactly, including case and spacing. Any
                        // other text stops the whole load with an exception.
                        if (pumpEffCorrectionType == "Cubic Polynomial Terms")
                        {
                            pumpEffCorrection.IsCubicPoly = true;
                        }
                        else if (pumpEffCorrectionType == "Pressure-Correction Pairs")
                        {
                            // Marks the entry as a pairs list. Its pressures and corrections
                            // elements must then both be present, with equal counts.
                            pumpEffCorrection.IsCubicPoly = false;
                        }
                        else
                        {
                            /*Something is wrong*/
                            throw new Exception("Invalid pump efficiency correction type in pumpEff.xml");
                        }
                    }
                    else if (pumpEffCorrectionChildNode.Name == "PC0")
                    {
                        // Double.Parse uses the current culture, so the decimal separator in
                        // pumpEff.xml must match it.
                        pumpEffCorrection.PC0 = Double.Parse(pumpEffCorrectionChildNode.FirstChild.Value);
                    }
                    else if (pumpEffCorrectionChildNode.Name == "PC1")
                    {
                        pumpEffCorrection.PC1 = Double.Parse(pumpEffCorrectionChildNode.FirstChild.Value);
                    }
                    else if (pumpEffCorrectionChildNode.Name == "PC2")
                    {
                        pumpEffCorrection.PC2 = Double.Parse(pumpEffCorrectionChildNode.FirstChild.Value);
                    }
                    else if (pumpEffCorrectionChildNode.Name == "PC3")
                    {
                        pumpEffCorrection.PC3 = Double.Parse(pumpEffCorrectionChildNode.FirstChild.Value);
                    }
                    else if (pumpEffCorrectionChildNode.Name == "pressures")
                    {
                        // Example: "1000,500,,300" gives the tokens 1000, 500 and 300, because
                        // RemoveEmptyEntries drops the empty slot between the doubled commas.
                        string[] tokens = pumpEffCorrectionChildNode.FirstChild.Value.Split(delimiterCharSet, StringSplitOptions.RemoveEmptyEntries);
                        // A new list replaces any earlier one, so values never accumulate across
                        // repeated pressures elements.
                        pumpEffCorrection.Pressures = new List<double>();
                        for (int i = 0; i < tokens.Length; i++)
                        {
                            // Values keep their file order and are not sorted here.
                            pumpEffCorrection.Pressures.Add(Double.Parse(tokens[i]));
                        }
                    }
                    else if (pumpEffCorrectionChildNode.Name == "corrections")
                    {
                        // Parsed the same way as pressures. The two lists are related only by
                        // position.
                        string[] tokens = pumpEffCorrectionChildNode.FirstChild.Value.Split(delimiterCharSet, StringSplitOptions.RemoveEmptyEntries);
                        pumpEffCorrection.Corrections = new List<double>();
                        for (int i = 0; i < tokens.Length; i++)
                        {
                            pumpEffCorrection.Corrections.Add(Double.Parse(tokens[i]));
                        }
                    }
                }

                // Checked only after every child is read, because the type element may follow the
                // pressures and corrections. Cubic entries skip the check, and any lists they
                // carry go unused here. An exception here leaves the earlier entries already in
                // the list.
                if (!pumpEffCorrection.IsCubicPoly)
                {
                    /*If this is not a cubic polynomial, then pressures and corrections must have the same length*/
                    if (pumpEffCorrection.Pressures.Count != pumpEffCorrection.Corrections.Count)
                    {
                        /*Something is wrong*/
                        throw new Exception("Count mismatch on pump efficiency corrections/pressures");
                    }
                }

                /*Store the new pump efficiency correction structure*/
                pumpEffCorrectionList.Add(pumpEffCorrection);
            }

            // Reached only when every entry parsed. If an exception is thrown, the using
            // declaration still releases the file.
            fileStream.Close();
        }

        /*These two functions return the text content in the tags*/
        private string GetStringByTagNameStrict(XmlDocument xmlDocument, string tagName)
        {
            XmlNodeList xmlNodeList;
            // GetElementsByTagName searches the whole document, so the tag may sit at any depth,
            // and only the first match in document order is used.
            xmlNodeList = xmlDocument.GetElementsByTagName(tagName);
            if (xmlNodeList.Count > 0)
            {
                // InnerText joins all descendant text, so an empty element yields "" rather than
                // an error.
                return xmlNodeList[0].InnerText;
            }
            else
            {
                // A missing required tag surfaces as IOException naming the tag, and
                // LoadProgramSettings stops at that point.
                throw new IOException("Could not find the \"" + tagName + "\" tag in XML document");
            }
        }
        /// <summary>
        /// Uses the same lookup as the strict version but reports absence through the return value.
        /// A tag that is present but empty returns true with "", so callers that parse after a true
        /// result still throw on empty content.
        /// </summary>
        private bool GetStringByTagNameRelaxed(out string resultString, XmlDocument xmlDocument, string tagName)
        {
            XmlNodeList xmlNodeList;
            xmlNodeList = xmlDocument.GetElementsByTagName(tagName);
            if (xmlNodeList.Count > 0)
            {
                resultString = xmlNodeList[0].InnerText;
                return true;
            }
            else
            {
                // Absence always leaves "" in the out value. Some callers store it directly, and
                // others use the false result to pick a default.
                resultString = "";
                return false;
            }
        }

        /**<summary>
         * Load a rawconfig XML file and parse the settings into the program.
         * </summary>
         * <param name="fileNameWithPath">The full path to the rawconfig user set</param>
         */
        public void LoadProgramSettings(string fileNameWithPath)
        {
            // Opened read-only with FileMode.Open, so a missing path throws before any setting
            // changes.
            using var fileStream = new FileStream(fileNameWithPath, FileMode.Open, FileAccess.Read);
            XmlDocument xmlDoc = new XmlDocument();
            // The whole document is parsed up front, so malformed XML throws here, still before
            // any setting is touched.
            xmlDoc.Load(fileStream);

            /*Data reception settings*/
            Properties.Settings.Default.dataSource = GetStringByTagNameStrict(xmlDoc, "dataSource");
            Properties.Settings.Default.serverAddress = GetStringByTagNameStrict(xmlDoc, "serverAddress");
            // Int32.Parse here, and the Double.Parse and Boolean.Parse calls below, throw on bad
            // text. Settings assigned before the failing line keep their new values, and Save at
            // the end is not reached.
            Properties.Settings.Default.serverPort = Int32.Parse(GetStringByTagNameStrict(xmlDoc, "serverPort"));
            Properties.Settings.Default.iMetSerialNumber = GetStringByTagNameStrict(xmlDoc, "iMetSerialNumber");
            Properties.Settings.Default.outputDirectory = GetStringByTagNameStrict(xmlDoc, "outputDirectory");
            Properties.Settings.Default.balloonProFlightName = GetStringByTagNameStrict(xmlDoc, "balloonProFlightName");
            // Boolean.Parse accepts True or False in any case, which matches the bool.ToString
            // output of SaveProgramSettings.
            Properties.Settings.Default.enableGPSOutput = Boolean.Parse(GetStringByTagNameStrict(xmlDoc, "enableGPSOutput"));
            Properties.Settings.Default.gpsOutputPort = GetStringByTagNameStrict(xmlDoc, "gpsOutputPort");

            /*Station and balloon settings*/
            Properties.Settings.Default.stationName = GetStringByTagNameStrict(xmlDoc, "stationName");
            // Parsed in the current culture, which matches the culture-dependent String.Format
            // used for these values when saving.
            Properties.Settings.Default.stationLatitude = Double.Parse(GetStringByTagNameStrict(xmlDoc, "stationLatitude"));
            Properties.Settings.Default.stationLongitude = Double.Parse(GetStringByTagNameStrict(xmlDoc, "stationLongitude"));
            Properties.Settings.Default.stationAltitude = Double.Parse(GetStringByTagNameStrict(xmlDoc, "stationAltitude"));
            Properties.Settings.Default.stationPressure = Double.Parse(GetStringByTagNameStrict(xmlDoc, "stationPressure"));
            Properties.Settings.Default.stationTemperature = Double.Parse(GetStringByTagNameStrict(xmlDoc, "stationTemperature"));
            Properties.Settings.Default.stationHumidity = Double.Parse(GetStringByTagNameStrict(xmlDoc, "stationHumidity"));
            string stationWindSpeed;
            // For optional tags, an absent tag sets the string setting to "" instead of keeping
            // its previous value.
            GetStringByTagNameRelaxed(out stationWindSpeed, xmlDoc, "stationWindSpeed");
            Properties.Settings.Default.stationWindSpeed = stationWindSpeed;
            string stationWindDirection;
            GetStringByTagNameRelaxed(out stationWindDirection, xmlDoc, "stationWindDirection");
            Properties.Settings.Default.stationWindDirection = stationWindDirection;
            // balloonInfo is reused for every balloon tag. Each call overwrites it before it is
            // stored, including with "" when the tag is absent.
            string balloonInfo;
            GetStringByTagNameRelaxed(out balloonInfo, xmlDoc, "balloonFillGas");
            Properties.Settings.Default.balloonFillGas = balloonInfo;
            GetStringByTagNameRelaxed(out balloonInfo, xmlDoc, "balloonType");
            Properties.Settings.Default.balloonType = balloonInfo;
            GetStringByTagNameRelaxed(out balloonInfo, xmlDoc, "balloonWeight");
            Properties.Settings.Default.balloonWeight = balloonInfo;
            GetStringByTagNameRelaxed(out balloonInfo, xmlDoc, "balloonOtherWeightWhileFilling");
            Properties.Settings.Default.balloonOtherWeightWhileFilling = balloonInfo;
            GetStringByTagNameRelaxed(out balloonInfo, xmlDoc, "balloonPayloadWeight");
            Properties.Settings.Default.balloonPayloadWeight = balloonInfo;
            GetStringByTagNameRelaxed(out balloonInfo, xmlDoc, "balloonFillingPayoffWeight");
            Properties.Settings.Default.balloonFillingPayoffWeight = balloonInfo;
            GetStringByTagNameRelaxed(out balloonInfo, xmlDoc, "balloonLiftPercentage");
            Properties.Settings.Default.balloonLiftPercentage = balloonInfo;
            GetStringByTagNameRelaxed(out balloonInfo, xmlDoc, "balloonUnwinderLength");
            Properties.Settings.Default.balloonUnwinderLength = balloonInfo;
            GetStringByTagNameRelaxed(out balloonInfo, xmlDoc, "balloonParachuteType");
            Properties.Settings.Default.balloonParachuteType = balloonInfo;
            GetStringByTagNameRelaxed(out balloonInfo, xmlDoc, "notesAboutTheFlight");
            Properties.Settings.Default.notesAboutTheFlight = balloonInfo;

            /*Ozonesonde settings*/
            Properties.Settings.Default.ozoneSerialNumber = GetStringByTagNameStrict(xmlDoc, "ozoneSerialNumber");
            Properties.Settings.Default.ozoneCellBackground = Double.Parse(GetStringByTagNameStrict(xmlDoc, "ozoneCellBackground"));
            Properties.Settings.Default.ozonePumpFlowrate = Double.Parse(GetStringByTagNameStrict(xmlDoc, "ozonePumpFlowrate"));
            Properties.Settings.Default.ozoneRHFlowrateCorrection = Double.Parse(GetStringByTagNameStrict(xmlDoc, "ozoneRHFlowrateCorrection"));
            string ozoneSolutionVolume;
            GetStringByTagNameRelaxed(out ozoneSolutionVolume, xmlDoc, "ozoneSolutionVolume");
            Properties.Settings.Default.ozoneSolutionVolume = ozoneSolutionVolume;
            string pumpEffCorrection;
            // When the tag is absent, the name falls back to a fixed default entry. That entry
            // must therefore exist in pumpEff.xml, or the lookup below throws.
            if (GetStringByTagNameRelaxed(out pumpEffCorrection, xmlDoc, "pumpEfficiencyCorrection"))
            {
                // Stored even if no pumpEff.xml entry has this name. The mismatch is detected only
                // by the lookup below.
                Properties.Settings.Default.pumpEfficiencyCorrection = pumpEffCorrection;
            }
            else
            {
                // backward compatibility:
                Properties.Settings.Default.pumpEfficiencyCorrection = "SkySonde Default (2ZNOAA)";
            }
            
            /*Find the pump efficiency matching the name*/
            string pumpEffSearchStr = Properties.Settings.Default.pumpEfficiencyCorrection;
            // FindIndex returns the position of the first entry whose Name equals the setting
            // exactly, or -1 if none does. Example: a setting "X" with no entry named "X" gives
            // -1, which leads to the exception.
            int correctionIndex = pumpEffCorrectionList.FindIndex(p => p.Name == pumpEffSearchStr);
            if (correctionIndex < 0 || correctionIndex >= pumpEffCorrectionList.Count)
            {
                // Thrown after the data-source, station and ozone settings have been assigned,
                // including the unmatched correction name itself.
                throw new Exception("Invalid pump efficiency");
            }
            else
            {
                // The matched entry's IsCubicPoly value, set from its type element in pumpEff.xml,
                // decides which model class is built.
                PumpEfficiencyCorrection correct = pumpEffCorrectionList[correctionIndex];
                if (correct.IsCubicPoly)
                {
                    // A new model object is built on each load from the entry's values and
                    // replaces any PumpEff set earlier.
                    pumpEff = new CubicCoeffPumpEfficiency(correct.Name, correct.Description, correct.PC0, correct.PC1, correct.PC2, correct.PC3);
                }
                else
                {
                    // Used for Pressure-Correction Pairs entries, whose lists already passed the
                    // equal-count check in the loader.
                    pumpEff = new PressureCorrPairsPumpEfficiency(correct.Name, correct.Description, correct.Pressures, correct.Corrections);
                }
            }
            
            /*Reprocess/simulation settings*/
            Properties.Settings.Default.reprocessingStartDateTime = DateTime.Parse(GetStringByTagNameStrict(xmlDoc, "reprocessingStartDateTime"), FileHelper.InvariantCultureInfo);
            // The reprocessing start time just above is parsed with the invariant culture, unlike
            // the culture-dependent numbers in this method.
            Properties.Settings.Default.reprocessingRAWFileName = GetStringByTagNameStrict(xmlDoc, "reprocessingRAWFileName");

            /*Output files*/
            Properties.Settings.Default.outputFileCSV = GetStringByTagNameStrict(xmlDoc, "outputFileCSV");
            Properties.Settings.Default.outputFileFltDat = GetStringByTagNameStrict(xmlDoc, "outputFileFltDat");
            Properties.Settings.Default.outputFileDe1 = GetStringByTagNameStrict(xmlDoc, "outputFileDe1");
            // Grouped with the output file names here and in SaveProgramSettings, and required on
            // load like them.
            Properties.Settings.Default.stationNameAbbreviation = GetStringByTagNameStrict(xmlDoc, "stationNameAbbreviation");
            Properties.Settings.Default.outputFileRAW = GetStringByTagNameStrict(xmlDoc, "outputFileRAW");
            Properties.Settings.Default.outputFileRawConfig = GetStringByTagNameStrict(xmlDoc, "outputFileRawConfig");
            Properties.Settings.Default.outputFilePreDat = GetStringByTagNameStrict(xmlDoc, "outputFilePreDat");

            Properties.Settings.Default.pressureAltitudeDataSource = GetStringByTagNameStrict(xmlDoc, "pressureAltitudeDataSource");
            // Boolean.Parse throws on anything other than True or False, in any case, with
            // surrounding white space allowed.
            Properties.Settings.Default.startAtDifferentDateTime = Boolean.Parse(GetStringByTagNameStrict(xmlDoc, "startAtDifferentDateTime"));
            Properties.Settings.Default.outputFileKML = GetStringByTagNameStrict(xmlDoc, "outputFileKML");
            // Always cleared on load and never written by SaveProgramSettings, so no rawconfig
            // value reaches this setting.
            Properties.Settings.Default.outputFileMinimalCSV = "";

            string conf;
            // These values are read through the relaxed lookup but are still required: a missing
            // tag leaves "", and Double.Parse("") throws FormatException.
            GetStringByTagNameRelaxed(out conf, xmlDoc, "ozoneLabTemperature");
            Properties.Settings.Default.ozoneLabTemperature = Double.Parse(conf);
            GetStringByTagNameRelaxed(out conf, xmlDoc, "ozoneLabHumidity");
            Properties.Settings.Default.ozoneLabHumidity = Double.Parse(conf);
            // These three flow-rate condition values are kept as free text, unlike the lab
            // temperature and humidity parsed above.
            GetStringByTagNameRelaxed(out conf, xmlDoc, "pumpTempDuringFlowrateMeas");
            Properties.Settings.Default.pumpTempDuringFlowrateMeas = conf;
            GetStringByTagNameRelaxed(out conf, xmlDoc, "samplingHumidityDuringFlowrateMeas");
            Properties.Settings.Default.samplingHumidityDuringFlowrateMeas = conf;
            GetStringByTagNameRelaxed(out conf, xmlDoc, "labPressureDuringFlowrateMeas");
            Properties.Settings.Default.labPressureDuringFlowrateMeas = conf;
            GetStringByTagNameRelaxed(out conf, xmlDoc, "ozoneSolution");
            Properties.Settings.Default.ozoneSolution = conf;
            GetStringByTagNameRelaxed(out conf, xmlDoc, "stationLandingAltitude");
            // Like the lab values, a missing tag here makes Double.Parse throw.
            Properties.Settings.Default.stationLandingAltitude = Double.Parse(conf);
            GetStringByTagNameRelaxed(out conf, xmlDoc, "riseRatesForPrediction");
            // Stored as raw text, without validation in this method.
            Properties.Settings.Default.riseRatesForPrediction = conf;
            GetStringByTagNameRelaxed(out conf, xmlDoc, "balloonCeilingForPrediction");
            double balloonCeiling;
            // TryParse falls back without an error. Example: an absent tag or text like "high"
            // gives 32e3, that is 32000, while "30000" is used as written.
            if (Double.TryParse(conf, out balloonCeiling))
            {
                Properties.Settings.Default.balloonCeilingForPrediction = balloonCeiling;
            }
            else
            {
                // If not specified or not a number, then default to 32 km
                Properties.Settings.Default.balloonCeilingForPrediction = 32e3;
            }
            // Only a missing tag gets the default. A tag that is present but empty stores ""
            // instead of 9999.
            if (GetStringByTagNameRelaxed(out conf, xmlDoc, "hygroMirrorNumber")){
                Properties.Settings.Default.hygroMirrorNumber = conf;
            }
            else{
              // backward compatibility- if not specified, default to 9999
              Properties.Settings.Default.hygroMirrorNumber = "9999";    
            }
            // The default applies only when the tag is missing. A tag that is present must hold
            // parsable boolean text, or Boolean.Parse throws. The flags below follow the same
            // rule.
            if (GetStringByTagNameRelaxed(out conf, xmlDoc, "hygroIgnoreCalibrationPackets")) {
                Properties.Settings.Default.hygroIgnoreCalibrationPackets = Boolean.Parse(conf);
            }
            else{
                // backward compatibility- if not specified, default to not ignoring cal packets
                Properties.Settings.Default.hygroIgnoreCalibrationPackets = false;
            }
            // This flag also decides the includeExtraGRUANMetadata value that SaveProgramSettings
            // writes.
            if (GetStringByTagNameRelaxed(out conf, xmlDoc, "ozonesondeAttached"))
            {
                Properties.Settings.Default.ozonesondeAttached = Boolean.Parse(conf);
            }
            else
            {
                // backward compatibility- if not specified, default to true
                Properties.Settings.Default.ozonesondeAttached = true;
            }
            if (GetStringByTagNameRelaxed(out conf, xmlDoc, "hygrometerAttached"))
            {
                Properties.Settings.Default.hygrometerAttached = Boolean.Parse(conf);
            }
            else
            {
                // backward compatibility- if not specified, default false
                Properties.Settings.Default.hygrometerAttached = false;
            }
            if (GetStringByTagNameRelaxed(out conf, xmlDoc, "applySolarRadiationCorrection"))
            {
                Properties.Settings.Default.applySolarRadiationCorrection = Boolean.Parse(conf);
            }
            else
            {
                // backward compatibility- if not specified, default true
                Properties.Settings.Default.applySolarRadiationCorrection = true;
            }
            GetStringByTagNameRelaxed(out conf, xmlDoc, "outputSubdirectory");   // may be "", means disabled
            Properties.Settings.Default.outputSubdirectory = conf;

            if (GetStringByTagNameRelaxed(out conf, xmlDoc, "multipleOzonesondesAttached"))
            {
                Properties.Settings.Default.multipleOzonesondesAttached = Boolean.Parse(conf);
            }
            else
            {
                // backward compatibility- if not specified, default false
                Properties.Settings.Default.multipleOzonesondesAttached = false;
            }
            // A present tag must be whole-number text. Negative text such as "-1" also parses, so
            // a saved default reloads unchanged.
            if (GetStringByTagNameRelaxed(out conf, xmlDoc, "ozonesondeChainNumber"))
            {
                Properties.Settings.Default.ozonesondeChainNumber = Int32.Parse(conf);
            }
            else
            {
                // backward compatibility- if not specified, default -1
                Properties.Settings.Default.ozonesondeChainNumber = -1;
            }
            if (GetStringByTagNameRelaxed(out conf, xmlDoc, "multipleHygrometersAttached"))
            {
                Properties.Settings.Default.multipleHygrometersAttached = Boolean.Parse(conf);
            }
            else
            {
                // backward compatibility- if not specified, default false
                Properties.Settings.Default.multipleHygrometersAttached = false;
            }
            if (GetStringByTagNameRelaxed(out conf, xmlDoc, "hygrometerChainNumber"))
            {
                Properties.Settings.Default.hygrometerChainNumber = Int32.Parse(conf);
            }
            else
            {
                // backward compatibility- if not specified, default -1
                Properties.Settings.Default.hygrometerChainNumber = -1;
            }

            if (GetStringByTagNameRelaxed(out conf, xmlDoc, "useFirstRadiosondePacketForStationInfo")) {
                Properties.Settings.Default.useFirstRadiosondePacketForStationInfo = Boolean.Parse(conf);
            }
            else {
                // backward compatibility- if not specified, default false
                Properties.Settings.Default.useFirstRadiosondePacketForStationInfo = false;
            }

            if (GetStringByTagNameRelaxed(out conf, xmlDoc, "sondeInitialPreparationDate"))
            {
                // Expects day, month and year separated by '-', the layout SaveProgramSettings
                // writes. Anything other than exactly three parts throws.
                string[] splitDate = conf.Split(new char[] { '-' });
                if (splitDate.Length != 3)
                    throw new Exception("Invalid sonde initial preparation date in rawconfig");
                // Int32.Parse allows surrounding spaces and a sign, but a non-numeric part throws
                // FormatException.
                int sondeDay = Int32.Parse(splitDate[0]);
                int sondeMonth = Int32.Parse(splitDate[1]);
                int sondeYear = Int32.Parse(splitDate[2]);
                // The DateTime constructor throws for out-of-range parts, such as month 13 or day
                // 31 in a 30-day month. The result is midnight with UTC kind.
                Properties.Settings.Default.sondeInitialPreparationDate = new DateTime(sondeYear, sondeMonth, sondeDay, 0, 0, 0, System.DateTimeKind.Utc);
            }
            else
            {
                // backward compatibility- if not specified, default to DateTime.MinValue
                Properties.Settings.Default.sondeInitialPreparationDate = DateTime.MinValue;
            }
            // The ECC pump, background current, solution and AD system fields are stored as raw
            // strings, so any text is accepted, or "" when the tag is absent.
            GetStringByTagNameRelaxed(out conf, xmlDoc, "eccPumpCurrentFromTestUnit");
            Properties.Settings.Default.eccPumpCurrentFromTestUnit = conf;
            GetStringByTagNameRelaxed(out conf, xmlDoc, "eccPumpPressureFromLabel");
            Properties.Settings.Default.eccPumpPressureFromLabel = conf;
            GetStringByTagNameRelaxed(out conf, xmlDoc, "eccPumpVacuumFromLabel");
            Properties.Settings.Default.eccPumpVacuumFromLabel = conf;
            GetStringByTagNameRelaxed(out conf, xmlDoc, "backgroundCurrentBeforeExposureToO3");
            Properties.Settings.Default.backgroundCurrentBeforeExposureToO3 = conf;
            GetStringByTagNameRelaxed(out conf, xmlDoc, "timeToDropFrom4To1p5uA");
            Properties.Settings.Default.timeToDropFrom4To1p5uA = conf;
            GetStringByTagNameRelaxed(out conf, xmlDoc, "backgroundCurrent10MinutesAfterO3Exposure");
            Properties.Settings.Default.backgroundCurrent10MinutesAfterO3Exposure = conf;
            GetStringByTagNameRelaxed(out conf, xmlDoc, "cathodeSolutionNumberOrDate");
            Properties.Settings.Default.cathodeSolutionNumberOrDate = conf;
            GetStringByTagNameRelaxed(out conf, xmlDoc, "ozonesondeADSystem");
            Properties.Settings.Default.ozonesondeADSystem = conf;

            if (GetStringByTagNameRelaxed(out conf, xmlDoc, "isTether"))
            {
                Properties.Settings.Default.isTether = Boolean.Parse(conf);
            }
            else
            {
                // backward compatibility- if not specified, default to false
                Properties.Settings.Default.isTether = false;
            }

            string radiosondeType;
            GetStringByTagNameRelaxed(out radiosondeType, xmlDoc, "radiosondeType");
            // Covers both a missing tag and an empty one, since both leave "" here. Unlike most
            // optional tags, this one gets its default even when the tag is present but empty.
            if (radiosondeType == "")
            {
                radiosondeType = "iMet-1";
            }
            Properties.Settings.Default.radiosondeType = radiosondeType;

            // Persists only after every read and the pump efficiency lookup have succeeded. Any
            // earlier exception skips this call.
            Properties.Settings.Default.Save();

            // The stream is closed before the plugins run, and they get the path rather than this
            // parsed document.
            fileStream.Close();
            
            // Loading goes to every plugin in FullPluginList, but saving asks only
            // EnabledPluginList. A disabled plugin therefore still sees rawconfig content but adds
            // none when the file is written.
            foreach (PluginReference.PluginBase plugin in PluginLoader.FullPluginList)
            {
                // Each plugin receives the same path in turn. An exception from one plugin stops
                // the loop after Save has already run.
                plugin.ParseRawconfig(fileNameWithPath);
            }
        }

        /**<summary>
         * Save the rawconfig XML file from the settings stored in the program.
         * </summary>
         * <param name="fileNameWithPath">The full path to the rawconfig user set</param>
         */
        public void SaveProgramSettings(string fileNameWithPath)
        {
            XmlTextWriter xmlTextWriter;
            // FileMode.Create truncates an existing file, so the old contents are gone as soon as
            // this line runs.
            xmlTextWriter = new XmlTextWriter(new FileStream(fileNameWithPath, FileMode.Create, FileAccess.Write), Encoding.UTF8);
            // Indentation affects only layout. Loading finds tags by name regardless of
            // whitespace.
            xmlTextWriter.Formatting = Formatting.Indented;
            xmlTextWriter.WriteStartDocument();
            xmlTextWriter.WriteComment("Settings configuration file saved from the SkySonde Client");

            /*Write data settings*/
            xmlTextWriter.WriteStartElement("settings");
            // Everything up to the final WriteEndElement is a direct child of the single settings
            // root. Tag names must stay identical to the ones LoadProgramSettings looks up, or a
            // later load throws for the required ones.
            xmlTextWriter.WriteStartElement("dataSource");
            xmlTextWriter.WriteString(Properties.Settings.Default.dataSource);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("serverAddress");
            xmlTextWriter.WriteString(Properties.Settings.Default.serverAddress);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("serverPort");
            // Written with ToString so that Int32.Parse on load reads it back.
            xmlTextWriter.WriteString(Properties.Settings.Default.serverPort.ToString());
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("iMetSerialNumber");
            xmlTextWriter.WriteString(Properties.Settings.Default.iMetSerialNumber);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("outputDirectory");
            xmlTextWriter.WriteString(Properties.Settings.Default.outputDirectory);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("balloonProFlightName");
            xmlTextWriter.WriteString(Properties.Settings.Default.balloonProFlightName);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("enableGPSOutput");
            // bool.ToString gives True or False, the form Boolean.Parse reads back.
            xmlTextWriter.WriteString(Properties.Settings.Default.enableGPSOutput.ToString());
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("gpsOutputPort");
            xmlTextWriter.WriteString(Properties.Settings.Default.gpsOutputPort);
            xmlTextWriter.WriteEndElement();

            /*Write station and balloon settings*/
            xmlTextWriter.WriteStartElement("stationName");
            xmlTextWriter.WriteString(Properties.Settings.Default.stationName);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("stationLatitude");
            // Eight fixed decimals, formatted in the current culture like Double.Parse on load.
            // Example: 40.5 becomes 40.50000000, and any finer digits are rounded away.
            xmlTextWriter.WriteString(String.Format("{0:0.00000000}", Properties.Settings.Default.stationLatitude));            
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("stationLongitude");
            xmlTextWriter.WriteString(String.Format("{0:0.00000000}", Properties.Settings.Default.stationLongitude));
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("stationAltitude");
            // Altitude and the surface values keep four decimals. Example: 1013.25 becomes
            // 1013.2500.
            xmlTextWriter.WriteString(String.Format("{0:0.0000}", Properties.Settings.Default.stationAltitude));
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("stationPressure");
            xmlTextWriter.WriteString(String.Format("{0:0.0000}", Properties.Settings.Default.stationPressure));
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("stationTemperature");
            xmlTextWriter.WriteString(String.Format("{0:0.0000}", Properties.Settings.Default.stationTemperature));
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("stationHumidity");
            xmlTextWriter.WriteString(String.Format("{0:0.0000}", Properties.Settings.Default.stationHumidity));
            xmlTextWriter.WriteEndElement();

            // WriteElementString writes the start tag, text and end tag in one call. These string
            // settings may be "" after loading a file that lacked the tag.
            xmlTextWriter.WriteElementString("stationWindSpeed", Properties.Settings.Default.stationWindSpeed);
            xmlTextWriter.WriteElementString("stationWindDirection", Properties.Settings.Default.stationWindDirection);
            xmlTextWriter.WriteElementString("balloonFillGas", Properties.Settings.Default.balloonFillGas);
            xmlTextWriter.WriteElementString("balloonType", Properties.Settings.Default.balloonType);
            xmlTextWriter.WriteElementString("balloonWeight", Properties.Settings.Default.balloonWeight);
            xmlTextWriter.WriteElementString("balloonOtherWeightWhileFilling", Properties.Settings.Default.balloonOtherWeightWhileFilling);
            xmlTextWriter.WriteElementString("balloonPayloadWeight", Properties.Settings.Default.balloonPayloadWeight);
            xmlTextWriter.WriteElementString("balloonFillingPayoffWeight", Properties.Settings.Default.balloonFillingPayoffWeight);
            xmlTextWriter.WriteElementString("balloonLiftPercentage", Properties.Settings.Default.balloonLiftPercentage);
            xmlTextWriter.WriteElementString("balloonUnwinderLength", Properties.Settings.Default.balloonUnwinderLength);
            xmlTextWriter.WriteElementString("balloonParachuteType", Properties.Settings.Default.balloonParachuteType);
            xmlTextWriter.WriteElementString("notesAboutTheFlight", Properties.Settings.Default.notesAboutTheFlight);

            /*Write ozonesonde settings*/
            xmlTextWriter.WriteStartElement("ozoneSerialNumber");
            xmlTextWriter.WriteString(Properties.Settings.Default.ozoneSerialNumber);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("ozoneCellBackground");
            // Ozone numbers also keep four decimals. Example: a value of 28.123456 is saved as
            // 28.1235.
            xmlTextWriter.WriteString(String.Format("{0:0.0000}", Properties.Settings.Default.ozoneCellBackground));
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("ozonePumpFlowrate");
            xmlTextWriter.WriteString(String.Format("{0:0.0000}", Properties.Settings.Default.ozonePumpFlowrate));
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("ozoneRHFlowrateCorrection");
            xmlTextWriter.WriteString(String.Format("{0:0.0000}", Properties.Settings.Default.ozoneRHFlowrateCorrection));
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("ozoneSolutionVolume");
            xmlTextWriter.WriteString(Properties.Settings.Default.ozoneSolutionVolume);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("pumpEfficiencyCorrection");
            // Only the selected correction name is saved, not its coefficients, so a reload needs
            // an entry with this name in pumpEff.xml.
            xmlTextWriter.WriteString(Properties.Settings.Default.pumpEfficiencyCorrection);
            xmlTextWriter.WriteEndElement();

            /*Write reprocess/simulation settings*/
            xmlTextWriter.WriteStartElement("reprocessingStartDateTime");
            DateTime dt = Properties.Settings.Default.reprocessingStartDateTime;
            // Written as year/month/day hour:minute:second, which LoadProgramSettings reads back
            // with DateTime.Parse in the invariant culture. Hour, minute and second are not
            // padded, so 9:05:07 is written as 9:5:7, which still parses.
            xmlTextWriter.WriteString(String.Format("{0:d4}/{1:d2}/{2:d2} {3}:{4}:{5}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second));
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("reprocessingRAWFileName");
            xmlTextWriter.WriteString(Properties.Settings.Default.reprocessingRAWFileName);
            xmlTextWriter.WriteEndElement();
            
            /*Write output files*/
            xmlTextWriter.WriteStartElement("outputFileCSV");
            xmlTextWriter.WriteString(Properties.Settings.Default.outputFileCSV);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("outputFileFltDat");
            xmlTextWriter.WriteString(Properties.Settings.Default.outputFileFltDat);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("outputFileDe1");
            xmlTextWriter.WriteString(Properties.Settings.Default.outputFileDe1);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("stationNameAbbreviation");
            xmlTextWriter.WriteString(Properties.Settings.Default.stationNameAbbreviation);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("outputFileRAW");
            xmlTextWriter.WriteString(Properties.Settings.Default.outputFileRAW);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("outputFileRawConfig");
            xmlTextWriter.WriteString(Properties.Settings.Default.outputFileRawConfig);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("outputFilePreDat");
            xmlTextWriter.WriteString(Properties.Settings.Default.outputFilePreDat);
            xmlTextWriter.WriteEndElement();

            xmlTextWriter.WriteStartElement("pressureAltitudeDataSource");
            xmlTextWriter.WriteString(Properties.Settings.Default.pressureAltitudeDataSource);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("startAtDifferentDateTime");
            // Formatted with the invariant culture, while the other booleans use plain ToString.
            // Both produce True or False.
            xmlTextWriter.WriteString(Properties.Settings.Default.startAtDifferentDateTime.ToString(FileHelper.InvariantCultureInfo));
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("outputFileKML");
            xmlTextWriter.WriteString(Properties.Settings.Default.outputFileKML);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("ozoneLabTemperature");
            // Written with default double formatting, unlike the fixed-decimal station and ozone
            // values.
            xmlTextWriter.WriteString(Properties.Settings.Default.ozoneLabTemperature.ToString());
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("ozoneLabHumidity");
            xmlTextWriter.WriteString(Properties.Settings.Default.ozoneLabHumidity.ToString());
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("pumpTempDuringFlowrateMeas");
            xmlTextWriter.WriteString(Properties.Settings.Default.pumpTempDuringFlowrateMeas);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("samplingHumidityDuringFlowrateMeas");
            xmlTextWriter.WriteString(Properties.Settings.Default.samplingHumidityDuringFlowrateMeas);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("labPressureDuringFlowrateMeas");
            xmlTextWriter.WriteString(Properties.Settings.Default.labPressureDuringFlowrateMeas);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("ozoneSolution");
            xmlTextWriter.WriteString(Properties.Settings.Default.ozoneSolution);
            xmlTextWriter.WriteEndElement();
            // The "0." format rounds to a whole number. Example: 1234.6 becomes 1235, and the
            // ceiling default 32000 is written as 32000.
            xmlTextWriter.WriteElementString("stationLandingAltitude", String.Format("{0:0.}", Properties.Settings.Default.stationLandingAltitude));
            xmlTextWriter.WriteElementString("riseRatesForPrediction", Properties.Settings.Default.riseRatesForPrediction);
            xmlTextWriter.WriteElementString("balloonCeilingForPrediction", String.Format("{0:0.}", Properties.Settings.Default.balloonCeilingForPrediction));
            xmlTextWriter.WriteStartElement("hygroMirrorNumber");
            xmlTextWriter.WriteString(Properties.Settings.Default.hygroMirrorNumber);
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("hygroIgnoreCalibrationPackets");
            xmlTextWriter.WriteString(Properties.Settings.Default.hygroIgnoreCalibrationPackets.ToString());
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("ozonesondeAttached");
            xmlTextWriter.WriteString(Properties.Settings.Default.ozonesondeAttached.ToString());
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteStartElement("hygrometerAttached");
            xmlTextWriter.WriteString(Properties.Settings.Default.hygrometerAttached.ToString());
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteElementString("applySolarRadiationCorrection", Properties.Settings.Default.applySolarRadiationCorrection.ToString());
            xmlTextWriter.WriteElementString("outputSubdirectory", Properties.Settings.Default.outputSubdirectory);
            xmlTextWriter.WriteElementString("multipleOzonesondesAttached", Properties.Settings.Default.multipleOzonesondesAttached.ToString());
            // Chain numbers are written even when the matching multiple-device flag is false.
            // Example: the -1 default is saved as -1.
            xmlTextWriter.WriteElementString("ozonesondeChainNumber", Properties.Settings.Default.ozonesondeChainNumber.ToString());
            xmlTextWriter.WriteElementString("multipleHygrometersAttached", Properties.Settings.Default.multipleHygrometersAttached.ToString());
            xmlTextWriter.WriteElementString("hygrometerChainNumber", Properties.Settings.Default.hygrometerChainNumber.ToString());
            xmlTextWriter.WriteElementString("useFirstRadiosondePacketForStationInfo", Properties.Settings.Default.useFirstRadiosondePacketForStationInfo.ToString());

            // Derived from ozonesondeAttached rather than kept as its own setting.
            // LoadProgramSettings does not read this tag back.
            if (Properties.Settings.Default.ozonesondeAttached)
            {
                xmlTextWriter.WriteElementString("includeExtraGRUANMetadata", "True");
            }
            else
            {
                xmlTextWriter.WriteElementString("includeExtraGRUANMetadata", "False");
            }

            // Day-month-year with padding, the layout the loader splits on '-'. The MinValue
            // default is written as day 1, month 1, year 1, which reloads to the same tick count
            // with UTC kind.
            xmlTextWriter.WriteElementString("sondeInitialPreparationDate", String.Format("{0:d2}-{1:d2}-{2:d4}", Properties.Settings.Default.sondeInitialPreparationDate.Day,
                Properties.Settings.Default.sondeInitialPreparationDate.Month,
                Properties.Settings.Default.sondeInitialPreparationDate.Year));
            xmlTextWriter.WriteElementString("eccPumpCurrentFromTestUnit", Properties.Settings.Default.eccPumpCurrentFromTestUnit);
            xmlTextWriter.WriteElementString("eccPumpPressureFromLabel", Properties.Settings.Default.eccPumpPressureFromLabel);
            xmlTextWriter.WriteElementString("eccPumpVacuumFromLabel", Properties.Settings.Default.eccPumpVacuumFromLabel);
            xmlTextWriter.WriteElementString("backgroundCurrentBeforeExposureToO3", Properties.Settings.Default.backgroundCurrentBeforeExposureToO3);
            xmlTextWriter.WriteElementString("timeToDropFrom4To1p5uA", Properties.Settings.Default.timeToDropFrom4To1p5uA);
            xmlTextWriter.WriteElementString("backgroundCurrent10MinutesAfterO3Exposure", Properties.Settings.Default.backgroundCurrent10MinutesAfterO3Exposure);
            xmlTextWriter.WriteElementString("cathodeSolutionNumberOrDate", Properties.Settings.Default.cathodeSolutionNumberOrDate);
            xmlTextWriter.WriteElementString("ozonesondeADSystem", Properties.Settings.Default.ozonesondeADSystem);
            xmlTextWriter.WriteElementString("isTether", Properties.Settings.Default.isTether.ToString());
            // Saves the effective type, so a file loaded without a radiosondeType tag is written
            // back with iMet-1.
            xmlTextWriter.WriteElementString("radiosondeType", Properties.Settings.Default.radiosondeType);

            // Plugins write inside the settings root, which is still open, after all built-in
            // tags. Only enabled plugins add elements.
            foreach (PluginReference.PluginBase plugin in PluginLoader.EnabledPluginList)
            {
                // All plugins share this writer. An element a plugin leaves open would be closed
                // by the following WriteEndElement instead of settings.
                plugin.OutputRawconfigXML(xmlTextWriter);
            }

            /*End the document*/
            xmlTextWriter.WriteEndElement();

            // WriteEndDocument comes after settings is closed. Close then flushes the writer and
            // closes the FileStream passed to it, which has no other reference here.
            xmlTextWriter.WriteEndDocument();
            xmlTextWriter.Close();
        }

    }
}
