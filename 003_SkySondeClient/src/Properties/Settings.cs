/*
 * Each property wraps one named entry of the settings base class's indexer. The getter unboxes the
 * stored object to the property's own type, and the setter boxes a value of that type back in. All
 * entries are user-scoped, so they can be written at run time, and a change stays only in memory
 * until Save is called on the instance. Until a value is stored, the indexer yields the
 * DefaultSettingValue text converted to the property's type. Code reaches the settings through the
 * one shared Default instance.
 */
namespace SkySonde_Client.Properties
{
    /// <summary>
    /// The program's user-scoped settings, kept between runs by the settings provider.
    /// Unset numbers are -99999, chain numbers -1.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Built once by the static initializer. Synchronized marks the instance for thread-safe
        /// access to its values. The cast is needed because Synchronized is declared to return
        /// SettingsBase.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// Every caller shares this one instance, so a value set through it is seen at once
        /// everywhere in the process.
        /// </summary>
        public static Settings Default
        {
            // Returns the field as it is; nothing is created lazily, because the static
            // initializer has already run.
            get { return defaultInstance; }
        }

        /// <summary>
        /// One of only two flags that default to true. The attribute text is converted to a bool
        /// the first time the setting is read.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool applySolarRadiationCorrection
        {
            // The key must spell the property name exactly, because the base class registers each
            // setting under its property name. A misspelt key throws
            // SettingsPropertyNotFoundException.
            get { return ((bool)(this["applySolarRadiationCorrection"])); }
            // Assigning through the indexer raises SettingChanging, which can cancel the change,
            // and then PropertyChanged. Only a later Save writes the new value out.
            set { this["applySolarRadiationCorrection"] = value; }
        }

        /// <summary>
        /// Kept as text, like most of the measured quantities here, so whoever reads it has to
        /// parse the number and deal with text that is not one.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string backgroundCurrent10MinutesAfterO3Exposure
        {
            get { return ((string)(this["backgroundCurrent10MinutesAfterO3Exposure"])); }
            set { this["backgroundCurrent10MinutesAfterO3Exposure"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string backgroundCurrentBeforeExposureToO3
        {
            get { return ((string)(this["backgroundCurrentBeforeExposureToO3"])); }
            set { this["backgroundCurrentBeforeExposureToO3"] = value; }
        }

        /// <summary>
        /// One of the few balloon values typed as a number. It defaults to 32000 rather than the
        /// unset marker, so it holds a usable number before the user enters one.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("32000")]
        public double balloonCeilingForPrediction
        {
            // Unboxing to double works only because the stored object is itself a double, and the
            // typed setter below makes sure of that.
            get { return ((double)(this["balloonCeilingForPrediction"])); }
            set { this["balloonCeilingForPrediction"] = value; }
        }

        /// <summary>
        /// Stored as free text, not as the fill-gas enum that PayoffWeightCalculator takes, so the
        /// two have to be converted where they meet.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string balloonFillGas
        {
            get { return ((string)(this["balloonFillGas"])); }
            set { this["balloonFillGas"] = value; }
        }

        /// <summary>
        /// The payoff weight calculation returns a double, so its result has to be formatted to
        /// text before it can be stored here.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string balloonFillingPayoffWeight
        {
            get { return ((string)(this["balloonFillingPayoffWeight"])); }
            set { this["balloonFillingPayoffWeight"] = value; }
        }

        /// <summary>
        /// Text as well. PayoffWeightCalculator takes the lift in percent, so a parsed 30 would
        /// become a lift factor of 1.3 there.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string balloonLiftPercentage
        {
            get { return ((string)(this["balloonLiftPercentage"])); }
            set { this["balloonLiftPercentage"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string balloonOtherWeightWhileFilling
        {
            get { return ((string)(this["balloonOtherWeightWhileFilling"])); }
            set { this["balloonOtherWeightWhileFilling"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string balloonParachuteType
        {
            get { return ((string)(this["balloonParachuteType"])); }
            set { this["balloonParachuteType"] = value; }
        }

        /// <summary>
        /// Kept as text, like balloonWeight. PayoffWeightCalculator sums the two numbers as the
        /// flying mass, so both have to be parsed before that call.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string balloonPayloadWeight
        {
            get { return ((string)(this["balloonPayloadWeight"])); }
            set { this["balloonPayloadWeight"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string balloonProFlightName
        {
            get { return ((string)(this["balloonProFlightName"])); }
            set { this["balloonProFlightName"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string balloonType
        {
            get { return ((string)(this["balloonType"])); }
            set { this["balloonType"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string balloonUnwinderLength
        {
            get { return ((string)(this["balloonUnwinderLength"])); }
            set { this["balloonUnwinderLength"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string balloonWeight
        {
            get { return ((string)(this["balloonWeight"])); }
            set { this["balloonWeight"] = value; }
        }

        /// <summary>
        /// Held as text, so either form of the value can be kept exactly as typed.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string cathodeSolutionNumberOrDate
        {
            get { return ((string)(this["cathodeSolutionNumberOrDate"])); }
            set { this["cathodeSolutionNumberOrDate"] = value; }
        }

        /// <summary>
        /// Free text. No fixed set of values is enforced here, so any string is stored as given.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string dataSource
        {
            get { return ((string)(this["dataSource"])); }
            set { this["dataSource"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string eccPumpCurrentFromTestUnit
        {
            get { return ((string)(this["eccPumpCurrentFromTestUnit"])); }
            set { this["eccPumpCurrentFromTestUnit"] = value; }
        }

        /// <summary>
        /// The pump readings taken from the label are stored as text, apart from the numeric ozone
        /// settings further down.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string eccPumpPressureFromLabel
        {
            get { return ((string)(this["eccPumpPressureFromLabel"])); }
            set { this["eccPumpPressureFromLabel"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string eccPumpVacuumFromLabel
        {
            get { return ((string)(this["eccPumpVacuumFromLabel"])); }
            set { this["eccPumpVacuumFromLabel"] = value; }
        }

        /// <summary>
        /// Off by default. gpsOutputPort keeps its own text value whether this flag is on or off.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool enableGPSOutput
        {
            get { return ((bool)(this["enableGPSOutput"])); }
            set { this["enableGPSOutput"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string gpsOutputPort
        {
            get { return ((string)(this["gpsOutputPort"])); }
            set { this["gpsOutputPort"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool hygroIgnoreCalibrationPackets
        {
            get { return ((bool)(this["hygroIgnoreCalibrationPackets"])); }
            set { this["hygroIgnoreCalibrationPackets"] = value; }
        }

        /// <summary>
        /// Starts false while ozonesondeAttached starts true, so a fresh configuration has only the
        /// ozonesonde flag set.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool hygrometerAttached
        {
            get { return ((bool)(this["hygrometerAttached"])); }
            set { this["hygrometerAttached"] = value; }
        }

        /// <summary>
        /// Typed int, so the getter's unboxing needs a boxed int. The setter's int parameter
        /// guarantees one.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("-1")]
        public int hygrometerChainNumber
        {
            get { return ((int)(this["hygrometerChainNumber"])); }
            set { this["hygrometerChainNumber"] = value; }
        }

        /// <summary>
        /// Unlike the other unset values, this one is text and defaults to 9999 rather than -99999,
        /// so a check for the numeric marker does not catch it.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("9999")]
        public string hygroMirrorNumber
        {
            get { return ((string)(this["hygroMirrorNumber"])); }
            set { this["hygroMirrorNumber"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string iMetSerialNumber
        {
            get { return ((string)(this["iMetSerialNumber"])); }
            set { this["iMetSerialNumber"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool isTether
        {
            get { return ((bool)(this["isTether"])); }
            set { this["isTether"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string labPressureDuringFlowrateMeas
        {
            get { return ((string)(this["labPressureDuringFlowrateMeas"])); }
            set { this["labPressureDuringFlowrateMeas"] = value; }
        }

        /// <summary>
        /// Both multiple-instrument flags start off. Nothing in this class keeps them in step with
        /// hygrometerAttached or ozonesondeAttached.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool multipleHygrometersAttached
        {
            get { return ((bool)(this["multipleHygrometersAttached"])); }
            set { this["multipleHygrometersAttached"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool multipleOzonesondesAttached
        {
            get { return ((bool)(this["multipleOzonesondesAttached"])); }
            set { this["multipleOzonesondesAttached"] = value; }
        }

        /// <summary>
        /// Kept exactly as entered, with no length limit applied here.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string notesAboutTheFlight
        {
            get { return ((string)(this["notesAboutTheFlight"])); }
            set { this["notesAboutTheFlight"] = value; }
        }

        /// <summary>
        /// Defaults to the word unassigned rather than to nothing, so a test for "no directory
        /// chosen" has to compare against that word.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("unassigned")]
        public string outputDirectory
        {
            get { return ((string)(this["outputDirectory"])); }
            set { this["outputDirectory"] = value; }
        }

        /// <summary>
        /// Each output file name is a separate text setting with no default. None of them is tied
        /// to outputDirectory or outputSubdirectory in this class.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string outputFileCSV
        {
            get { return ((string)(this["outputFileCSV"])); }
            set { this["outputFileCSV"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string outputFileDe1
        {
            get { return ((string)(this["outputFileDe1"])); }
            set { this["outputFileDe1"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string outputFileFltDat
        {
            get { return ((string)(this["outputFileFltDat"])); }
            set { this["outputFileFltDat"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string outputFileKML
        {
            get { return ((string)(this["outputFileKML"])); }
            set { this["outputFileKML"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string outputFileMinimalCSV
        {
            get { return ((string)(this["outputFileMinimalCSV"])); }
            set { this["outputFileMinimalCSV"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string outputFilePreDat
        {
            get { return ((string)(this["outputFilePreDat"])); }
            set { this["outputFilePreDat"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string outputFileRAW
        {
            get { return ((string)(this["outputFileRAW"])); }
            set { this["outputFileRAW"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string outputFileRawConfig
        {
            get { return ((string)(this["outputFileRawConfig"])); }
            set { this["outputFileRawConfig"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string outputSubdirectory
        {
            get { return ((string)(this["outputSubdirectory"])); }
            set { this["outputSubdirectory"] = value; }
        }

        /// <summary>
        /// Stored as a double, unlike the background current readings above, which are text.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("-99999")]
        public double ozoneCellBackground
        {
            get { return ((double)(this["ozoneCellBackground"])); }
            set { this["ozoneCellBackground"] = value; }
        }

        /// <summary>
        /// Lab humidity and lab temperature share the numeric unset marker, so check each value
        /// against it before using it in a calculation.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("-99999")]
        public double ozoneLabHumidity
        {
            get { return ((double)(this["ozoneLabHumidity"])); }
            set { this["ozoneLabHumidity"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("-99999")]
        public double ozoneLabTemperature
        {
            get { return ((double)(this["ozoneLabTemperature"])); }
            set { this["ozoneLabTemperature"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("-99999")]
        public double ozonePumpFlowrate
        {
            get { return ((double)(this["ozonePumpFlowrate"])); }
            set { this["ozonePumpFlowrate"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("-99999")]
        public double ozoneRHFlowrateCorrection
        {
            get { return ((double)(this["ozoneRHFlowrateCorrection"])); }
            set { this["ozoneRHFlowrateCorrection"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string ozoneSerialNumber
        {
            get { return ((string)(this["ozoneSerialNumber"])); }
            set { this["ozoneSerialNumber"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string ozoneSolution
        {
            get { return ((string)(this["ozoneSolution"])); }
            set { this["ozoneSolution"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string ozoneSolutionVolume
        {
            get { return ((string)(this["ozoneSolutionVolume"])); }
            set { this["ozoneSolutionVolume"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string ozonesondeADSystem
        {
            get { return ((string)(this["ozonesondeADSystem"])); }
            set { this["ozonesondeADSystem"] = value; }
        }

        /// <summary>
        /// The other flag that defaults to true, besides applySolarRadiationCorrection.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool ozonesondeAttached
        {
            get { return ((bool)(this["ozonesondeAttached"])); }
            set { this["ozonesondeAttached"] = value; }
        }

        /// <summary>
        /// Has the same default as hygrometerChainNumber, so two unset chains hold the same value
        /// and that value alone cannot tell them apart.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("-1")]
        public int ozonesondeChainNumber
        {
            get { return ((int)(this["ozonesondeChainNumber"])); }
            set { this["ozonesondeChainNumber"] = value; }
        }

        /// <summary>
        /// Defaults to a radiosonde source name rather than to nothing, so a source is named even
        /// before the user picks one.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("iMet Radiosonde")]
        public string pressureAltitudeDataSource
        {
            get { return ((string)(this["pressureAltitudeDataSource"])); }
            set { this["pressureAltitudeDataSource"] = value; }
        }

        /// <summary>
        /// Holds the name of a correction as text, and a named default is already chosen. This
        /// class does not check the value against any list.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("SkySonde Default (2ZNOAA)")]
        public string pumpEfficiencyCorrection
        {
            get { return ((string)(this["pumpEfficiencyCorrection"])); }
            set { this["pumpEfficiencyCorrection"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string pumpTempDuringFlowrateMeas
        {
            get { return ((string)(this["pumpTempDuringFlowrateMeas"])); }
            set { this["pumpTempDuringFlowrateMeas"] = value; }
        }

        /// <summary>
        /// Defaults to a fixed radiosonde model name rather than to nothing.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("iMet-1")]
        public string radiosondeType
        {
            get { return ((string)(this["radiosondeType"])); }
            set { this["radiosondeType"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string reprocessingRAWFileName
        {
            get { return ((string)(this["reprocessingRAWFileName"])); }
            set { this["reprocessingRAWFileName"] = value; }
        }

        /// <summary>
        /// The default text parses to DateTime.MinValue, the earliest DateTime, so an unset date
        /// reads as that value.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("0001-01-01T00:00:00")]
        public global::System.DateTime reprocessingStartDateTime
        {
            // The default text carries no offset, so it parses with DateTimeKind.Unspecified.
            get { return ((global::System.DateTime)(this["reprocessingStartDateTime"])); }
            set { this["reprocessingStartDateTime"] = value; }
        }

        /// <summary>
        /// The name is plural but the value is one string, so a list of rates has to be packed into
        /// a single text value and split out again.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string riseRatesForPrediction
        {
            get { return ((string)(this["riseRatesForPrediction"])); }
            set { this["riseRatesForPrediction"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string samplingHumidityDuringFlowrateMeas
        {
            get { return ((string)(this["samplingHumidityDuringFlowrateMeas"])); }
            set { this["samplingHumidityDuringFlowrateMeas"] = value; }
        }

        /// <summary>
        /// Defaults to the loopback address, so a fresh setup points at the same computer.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("127.0.0.1")]
        public string serverAddress
        {
            get { return ((string)(this["serverAddress"])); }
            set { this["serverAddress"] = value; }
        }

        /// <summary>
        /// Typed int but given the numeric unset marker, which lies outside the 0 to 65535 port
        /// range, so it cannot serve as a port until a real one is stored.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("-99999")]
        public int serverPort
        {
            get { return ((int)(this["serverPort"])); }
            set { this["serverPort"] = value; }
        }

        /// <summary>
        /// Has the same DateTime.MinValue default as reprocessingStartDateTime.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("0001-01-01T00:00:00")]
        public global::System.DateTime sondeInitialPreparationDate
        {
            get { return ((global::System.DateTime)(this["sondeInitialPreparationDate"])); }
            set { this["sondeInitialPreparationDate"] = value; }
        }

        /// <summary>
        /// Off by default. reprocessingStartDateTime keeps its own value whether this flag is on or
        /// off.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool startAtDifferentDateTime
        {
            get { return ((bool)(this["startAtDifferentDateTime"])); }
            set { this["startAtDifferentDateTime"] = value; }
        }

        /// <summary>
        /// The unset marker is an ordinary double, so arithmetic on an unset value yields a number,
        /// not an error. Compare against the marker before using the value.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("-99999")]
        public double stationAltitude
        {
            get { return ((double)(this["stationAltitude"])); }
            set { this["stationAltitude"] = value; }
        }

        /// <summary>
        /// PayoffWeightCalculator reads humidity in percent and divides it by 100. The unset marker
        /// passed there would give a vapour pressure of about -1000 times the saturation value.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("-99999")]
        public double stationHumidity
        {
            get { return ((double)(this["stationHumidity"])); }
            set { this["stationHumidity"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("-99999")]
        public double stationLandingAltitude
        {
            get { return ((double)(this["stationLandingAltitude"])); }
            set { this["stationLandingAltitude"] = value; }
        }

        /// <summary>
        /// The unset marker lies far outside any latitude or longitude range (plus or minus 90 and
        /// 180 degrees), so each coordinate on its own shows whether it is set.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("-99999")]
        public double stationLatitude
        {
            get { return ((double)(this["stationLatitude"])); }
            set { this["stationLatitude"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("-99999")]
        public double stationLongitude
        {
            get { return ((double)(this["stationLongitude"])); }
            set { this["stationLongitude"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string stationName
        {
            get { return ((string)(this["stationName"])); }
            set { this["stationName"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string stationNameAbbreviation
        {
            get { return ((string)(this["stationNameAbbreviation"])); }
            set { this["stationNameAbbreviation"] = value; }
        }

        /// <summary>
        /// In hPa where PayoffWeightCalculator uses it. For example, 1000 scales both of that
        /// calculation's densities by 1000 / 1013.25, about 0.987.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("-99999")]
        public double stationPressure
        {
            get { return ((double)(this["stationPressure"])); }
            set { this["stationPressure"] = value; }
        }

        /// <summary>
        /// In deg C where PayoffWeightCalculator uses it; that code adds 273.15. The unset marker
        /// would give a negative kelvin temperature there, so replace it before that call.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("-99999")]
        public double stationTemperature
        {
            get { return ((double)(this["stationTemperature"])); }
            set { this["stationTemperature"] = value; }
        }

        /// <summary>
        /// Wind direction and wind speed are text, unlike the other station readings, which are
        /// doubles.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string stationWindDirection
        {
            get { return ((string)(this["stationWindDirection"])); }
            set { this["stationWindDirection"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string stationWindSpeed
        {
            get { return ((string)(this["stationWindSpeed"])); }
            set { this["stationWindSpeed"] = value; }
        }

        /// <summary>
        /// Text, like the other ozone preparation readings kept as strings.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string timeToDropFrom4To1p5uA
        {
            get { return ((string)(this["timeToDropFrom4To1p5uA"])); }
            set { this["timeToDropFrom4To1p5uA"] = value; }
        }

        /// <summary>
        /// Off by default, like most of the flags in this class.
        /// </summary>
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool useFirstRadiosondePacketForStationInfo
        {
            // Every setting follows this same getter and setter shape. A new setting needs a
            // property with its own key, its scope attribute and its default.
            get { return ((bool)(this["useFirstRadiosondePacketForStationInfo"])); }
            set { this["useFirstRadiosondePacketForStationInfo"] = value; }
        }
    }
}
