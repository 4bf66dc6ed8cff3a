/*
 * Builds the settings dialog and fills its lists before it is shown. The constructor switches the
 * UI thread to the invariant culture and creates the controls. It loads the plug-ins once into
 * PluginLoader's shared list and shows each one as a checkable item. It then fills the pump
 * efficiency, station, ozone solution and balloon dropdowns from a fresh ProgramSettings and from
 * XML files opened by relative path, and applies the stored settings last. Any exception during
 * this setup is reported in a message box, and the dialog closes with a Cancel result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using PluginReference;
using System.Reflection;
using System.Xml;

namespace SkySonde_Client
{
  public partial class ConfigForm : Form
  {
    /// <summary>
    /// Parsed station records, appended in the same order as the "Defaults for &lt;name&gt;"
    /// entries that LoadXMLStationDefaults adds to stationDefaultsComboBox.
    /// </summary>
    private List<StationInfo> stationInfoList;
    /// <summary>
    /// Parsed solution records; each one is also added as an item of ozoneSolutionComboBox, so both
    /// hold the same objects in the same order.
    /// </summary>
    private List<OzonesondeSolutionInfo> ozonesondeSolutionInfoList;

    /// <summary>
    /// Created fresh in the constructor; its PumpEffCorrectionList supplies the pump efficiency
    /// correction choices, and the read-only property below hands this same instance to callers.
    /// </summary>
    private ProgramSettings programSettings;
    public ProgramSettings ProgramSettings
      {
      get { return programSettings; }
      }
    /// <summary>
    /// Calibration set passed in by the code that creates the form, stored before the controls are
    /// built.
    /// </summary>
    private ThermistorCalibrations thermistorCalibrations;
    public bool ForceInitialLaunchDetect { get; private set; }
    public bool EnableDataDisplayInitially { get; private set; }
    public bool UseSurfacePressureForGeopotInit { get; private set; }

    private IContainer components;
    private Button okButton;
    private OpenFileDialog openRAWFileDialog;
    private FolderBrowserDialog outputDirectoryFolderBrowserDialog;
    private OpenFileDialog bkgOpenFileDialog;
    private OpenFileDialog effOpenFileDialog;
    private TabPage ozoneTabPage;
    private GroupBox groupBox5;
    private GroupBox groupBox4;
    private TextBox ozoneRHFlowrateCorrectionTextBox;
    private TextBox ozonePumpFlowrateTextBox;
    private TextBox ozoneCellBackgroundTextBox;
    private TextBox ozoneSeriaNumberTextBox;
    private Label label13;
    private Label label12;
    private Label label11;
    private Label label10;
    private TabPage stationTabPage;
    private TabPage acquisitionTabPage;
    private GroupBox groupBox3;
    private Label label8;
    private ComboBox gpsNMEAOutputPortComboBox;
    private CheckBox enableGPSNMEAOutputCheckBox;
    private GroupBox groupBox2;
    private Button outputDirectoryButton;
    private TextBox outputDirectoryTextBox;
    private Label label9;
    private TextBox balloonCompatibleFlightNameTextBox;
    private Label label7;
    private Label label6;
    private GroupBox groupBox1;
    private Button rawFileButton;
    private TextBox rawFileTextBox;
    private Label label3;
    private Label label2;
    private ComboBox dataSourceComboBox;
    private Label label1;
    private TextBox iMetServerAddressTextBox;
    private TabControl tabControl1;
    private GroupBox groupBox6;
    private Label label16;
    private TextBox iMetSerialNumberTextBox;
    private GroupBox groupBox8;
    private GroupBox groupBox7;
    private Label label19;
    private TextBox stationLongitudeTextBox;
    private Label label18;
    private TextBox stationLatitudeTextBox;
    private Label label17;
    private TextBox stationNameTextBox;
    private Label label21;
    private TextBox stationPressureTextBox;
    private TextBox stationAltitudeTextBox;
    private Label label20;
    private Label label23;
    private TextBox stationHumidityTextBox;
    private Label label22;
    private TextBox stationTemperatureTextBox;
    private TextBox iMetServerPortTextBox;
    private Label label24;
    private Label label30;
    private Label label29;
    private Label label28;
    private Label label25;
    private Label label27;
    private Label label26;
    private Label label33;
    private Label label32;
    private Label label31;
    private ComboBox pressureAltitudeSourceComboBox;
    private Label label37;
    private ComboBox stationDefaultsComboBox;
    private Button factoryDefaultsButton;
    private GroupBox groupBox10;
    private Label label44;
    private TextBox ozoneLabHumidityTextBox;
    private Label label41;
    private TextBox ozoneLabTemperatureTextBox;
    private Label label34;
    private TextBox stationNameAbbreviationTextBox;
    private GroupBox groupBox11;
    private ComboBox ozoneSolutionComboBox;
    private Label label45;
    private TextBox ozoneSolutionTextBox;
    private GroupBox groupBox12;
    private Label label47;
    private Label label46;
    private TextBox stationLandingAltitudeTextBox;
    private TabPage hygroTabPage;
    private GroupBox groupBox13;
    private ComboBox hygroMirrorNumberComboBox;
    private Label hygroMirrorCalLabel;
    private CheckBox hygroIgnoreCalibrationPacketsCheckBox;
    private Panel panel1;
    private CheckBox ozonesondeAttachecCheckBox;
    private Panel panel2;
    private CheckBox hygrometerAttachedCheckBox;
    private ComboBox pumpEfficiencyCorrectionComboBox;
    private TabPage multipleInstrumentsTabPage;
    private GroupBox groupBox14;
    private RichTextBox richTextBox1;
    private Panel multipleHygrometersPanel;
    private CheckBox multipleHygrometersCheckBox;
    private Panel multipleOzonesondesPanel;
    private CheckBox multipleOzonesondesCheckBox;
    private RichTextBox richTextBox2;
    private Label label14;
    private ComboBox hygrometerChainNumberComboBox;
    private Label label15;
    private ComboBox ozonesondeChainNumberComboBox;
    private PictureBox pictureBox1;
    private Label label49;
    private RichTextBox pumpEfficiencyCorrectionRichTextBox;
    private Button advancedOptionsButton;
    private CheckBox useFirstRadiosondePacketCheckBox;
    private RichTextBox useFirstRadiosondePacketWarningTextBox;
    private TabPage ozoneMetaTabPage;
    private GroupBox gruanOzoneGroupBox;
    private Label label52;
    private TextBox eccPumpVacuumFromLabelTextBox;
    private Label label53;
    private Label label50;
    private TextBox eccPumpPressureFromLabelTextBox;
    private Label label51;
    private Label label39;
    private TextBox eccPumpCurrentFromTestUnitTextBox;
    private Label label40;
    private Label label36;
    private TextBox backgroundCurrentBeforeExposureToO3TextBox;
    private Label label38;
    private Label label35;
    private TextBox timeToDropFrom4To1p5uATextBox;
    private Label label5;
    private DateTimePicker sondeInitialPreparationDateTimePicker;
    private Label label4;
    private Label label54;
    private TextBox backgroundCurrent10MinutesAfterO3ExposureTextBox;
    private Label label55;
    private TextBox cathodeSolutionNumberOrDateTextBox;
    private Label label57;
    private Label label56;
    private TabPage otherInstrumentsTabPage;
    private Label label58;
    private CheckedListBox instrumentPluginsCheckedListBox;
    private Panel instrumentPluginsConfigPanel;
    private RichTextBox pluginDescriptionRichTextBox;
    private Button calculateFlowrateButton;
    private Label label59;
    private TextBox labPressureDuringFlowrateMeasTextBox;
    private Label label42;
    private TextBox samplingHumidityDuringFlowrateMeasTextBox;
    private Label label43;
    private TextBox pumpTempDuringFlowrateMeasTextBox;
    private Label label60;
    private TextBox ozoneSolutionVolumeTextBox;
    private Label label61;
    private Label label62;
    private TextBox stationWindDirTextBox;
    private Label label63;
    private TextBox stationWindSpeedTextBox;
    private Label label65;
    private Label label64;
    private TabPage balloonTabPage;
    private Button calculatePayoffWeightButton;
    private Label label69;
    private TextBox balloonWeightTextBox;
    private Label label67;
    private TextBox fillingPayoffWeightTextBox;
    private Label label66;
    private Label label73;
    private Button balloonOtherWeightWhileFillingButton;
    private Button liftPercentageQuestionButton;
    private Label label48;
    private TextBox liftPercentageTextBox;
    private TextBox otherWeightWhileFillingTextBox;
    private Button payloadWeightButton;
    private TextBox payloadWeightTextBox;
    private Label label68;
    private Label label72;
    private ComboBox balloonTypeComboBox;
    private ComboBox balloonFillGasComboBox;
    private Label label70;
    private GroupBox groupBox9;
    private Label label74;
    private Label label71;
    private ComboBox parachuteTypeComboBox;
    private ComboBox unwinderLengthComboBox;
    private Label label75;
    private RichTextBox notesAboutTheFlightRichTextBox;
    private Button fillGasQuestionButton;
    private Label unwinderUnitConversionLabel;
    private ComboBox defaultBalloonConfigurationComboBox;
    private GroupBox groupBox15;
    private ComboBox adSystemComboBox;
    private Label label76;
    private ComboBox radiosondeTypeComboBox;
    private Label label77;
    private TextBox balloonCeilingForPredictionTextBox;
    private Label label79;
    private Label label78;
    private ComboBox riseRatesForPredictionComboBox;
    private Label label80;

    public ConfigForm(ThermistorCalibrations thermistorCalibrations)
      {
      //Increase precision when loading doubles etc... change back if not set this here.
      try
        {
        // Sets the culture for the whole UI thread, not only for this form, and it stays set after
        // the constructor returns; because of it, the double.Parse calls in the XML loaders below
        // expect a '.' decimal separator whatever the machine's regional settings are.
        System.Threading.Thread.CurrentThread.CurrentCulture = FileHelper.InvariantCultureInfo;
        System.Threading.Thread.CurrentThread.CurrentUICulture = FileHelper.InvariantCultureInfo;

        this.thermistorCalibrations = thermistorCalibrations;

        // Has to run before any control field is used below, since those fields are declared
        // without initializers.
        InitializeComponent();

        //Print build version number on config dialog
        this.Text = this.Text + ' ' + Assembly.GetExecutingAssembly().GetName().Version.ToString();

        // Load plugins only if they have not been loaded yet
        if (PluginLoader.FullPluginList == null || PluginLoader.FullPluginList.Count == 0)
          PluginLoader.LoadPlugins();

        //Load Plugins into checked list box in "Other Instruments" tab
        foreach (PluginBase plugin in PluginLoader.FullPluginList)
          {
          plugin.GetConfigPanel();
          // Each plugin object becomes the item itself and is shown by its ToString text; its box
          // starts checked exactly when the plugin is Enabled. The shared list is loaded only when
          // it is null or empty, and LoadPlugins starts from an empty list, so a plugins folder
          // holding no plug-ins leads to a new scan each time this form is built.
          instrumentPluginsCheckedListBox.Items.Add(plugin, plugin.Enabled);
          }

        // A new instance each time the form is built; its correction list is copied item by item
        // into pumpEfficiencyCorrectionComboBox below.
        programSettings = new ProgramSettings();
        foreach (ProgramSettings.PumpEfficiencyCorrection corr in programSettings.PumpEffCorrectionList)
          {
          pumpEfficiencyCorrectionComboBox.Items.Add(corr);
          }

        // One ToolTip instance serves both controls below.
        ToolTip toolTip = new ToolTip();

        toolTip.SetToolTip(hygroMirrorNumberComboBox, "This selection is used as a redundant backup in case the hygrometer calibration was not set correctly on the device");
        toolTip.SetToolTip(hygroIgnoreCalibrationPacketsCheckBox, "Check this to use the selected mirror calibration if the hygrometer's built-in calibration is wrong");

        //Load station defaults from xml
        LoadXMLStationDefaults("stationDefaults.xml");
        // Both loaders add entries straight into combo boxes, so they must follow
        // InitializeComponent; a missing file throws from the FileStream and ends in the catch
        // below.
        LoadXMLOzonesondeSolutionDefaults("ozonesondeSolutionDefaults.xml");

        // Reads three more XML files; a parse error or a missing element there also ends in the
        // catch below.
        SetupBalloonTab();

        //Load defaults
        SkySonde_Client.Properties.Settings.Default.startAtDifferentDateTime = false;
        // Runs last, after every list and combo box above has been filled;
        // startAtDifferentDateTime was just set to false, so each new dialog starts with it off
        // whatever value it held before.
        LoadFromSettings(true, false, false, false);

        // Reached only when every step above succeeded; the dialog starts with a Cancel result,
        // which stays unless later code changes it.
        DialogResult = DialogResult.Cancel;
        }
      catch (Exception e)
        {
        // Shows the whole exception text, stack trace included, with this form as owner; a missing
        // XML file, a malformed number or a missing element all end up here.
        MessageBox.Show(this,"SkySonde Config Dialog Setup Error:\n\n" + e.ToString(),"Setup Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
        // Set again because the exception may have come before the Cancel assignment at the end of
        // the try block.
        DialogResult = DialogResult.Cancel;
        this.Close();
        }
      }

    private void SetupBalloonTab()
      {
      // Each <item> in balloonTypesAndWeights.xml needs both a <name> and a <weight> element,
      // because a missing one makes Element return null and the .Value access throw. That
      // exception reaches the constructor's catch, and the relative path is resolved against the
      // current working directory.
      IEnumerable<System.Xml.Linq.XElement> itemList = System.Xml.Linq.XElement.Load("balloonTypesAndWeights.xml").Elements("item");

      List<BalloonTypeAndWeight> typeList = new List<BalloonTypeAndWeight>();

      foreach (System.Xml.Linq.XElement entry in itemList)
        {
        BalloonTypeAndWeight bt = new BalloonTypeAndWeight();
        bt.Type = entry.Element("name").Value;
        // Parsed with the thread culture, which the constructor set to invariant, so "1200.5"
        // reads as 1200.5.
        bt.Weight = double.Parse(entry.Element("weight").Value);
        typeList.Add(bt);
        }

      // Clearing first means a second call replaces the entries instead of doubling them.
      balloonTypeComboBox.Items.Clear();
      balloonTypeComboBox.Items.AddRange(typeList.ToArray());

      //parachute types

      IEnumerable<System.Xml.Linq.XElement> parachuteTypeItemList = System.Xml.Linq.XElement.Load("balloonParachuteTypes.xml").Elements("item");


      List<string> parachuteTypeList = new List<string>();

      foreach (System.Xml.Linq.XElement entry in parachuteTypeItemList)
        {
        string parachuteName = entry.Element("name").Value;
        parachuteTypeList.Add(parachuteName);
        }
      parachuteTypeComboBox.Items.Clear();
      parachuteTypeComboBox.Items.AddRange(parachuteTypeList.ToArray());




      //Balloon configuration defaults

      defaultBalloonConfigurationComboBox.Items.Clear();

      // Unlike the balloon types, every field of a <configuration> is kept as raw text, so no
      // number is parsed here; all nine child elements must be present or the .Value access
      // throws.
      IEnumerable<System.Xml.Linq.XElement> configurationList = System.Xml.Linq.XElement.Load("balloonConfigurationDefaults.xml").Elements("configuration");

      foreach (System.Xml.Linq.XElement entry in configurationList)
        {
        DefaultConfiguration dc = new DefaultConfiguration();
        dc.Name = entry.Element("name").Value;
        dc.BalloonType = entry.Element("balloonType").Value;
        dc.BalloonWeight = entry.Element("balloonWeight").Value;
        dc.OtherWeightWhileFilling = entry.Element("otherWeightWhileFilling").Value;
        dc.PayloadWeight = entry.Element("payloadWeight").Value;
        dc.PayoffWeight = entry.Element("payoffWeight").Value;
        dc.LiftPercentage = entry.Element("liftPercentage").Value;
        dc.UnwinderLength = entry.Element("unwinderLength").Value;
        dc.ParachuteType = entry.Element("parachuteType").Value;

        // The whole DefaultConfiguration object is the combo box item, so a selected entry gives
        // back all nine values together.
        defaultBalloonConfigurationComboBox.Items.Add(dc);
        }

      }


    // "Surface Pressure and Temperature Defaults" dropdown
    private void LoadXMLStationDefaults(string filename)
      {
      // Starts a fresh list; the file is opened read-only and released when the method ends
      // through the using declaration.
      stationInfoList = new List<StationInfo>();
      XmlDocument doc = new XmlDocument();
      using FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
      doc.Load(fs);
      // GetElementsByTagName finds <station> elements at any depth in the document, in document
      // order.
      XmlNodeList stationInfoNodes = doc.GetElementsByTagName("station");
      foreach (XmlNode node in stationInfoNodes)
        {
        StationInfo currentStation = new StationInfo();
        foreach (XmlNode child in node.ChildNodes)
          {
          // Children are matched by exact, case-sensitive element name; any other child, a comment
          // node for example, is skipped.
          if (child.Name == "name")
            currentStation.name = child.FirstChild.Value;
          else if (child.Name == "abbreviation")
            {
            // abbreviation, pressure, temperature and humidity may be written empty (e.g.
            // <pressure/>), which leaves the field untouched. name, latitude, longitude, altitude
            // and landingAltitude need text, because FirstChild is null for an empty element and
            // reading its Value throws.
            if (child.ChildNodes.Count > 0)
              currentStation.abbreviation = child.FirstChild.Value;
            }
          else if (child.Name == "latitude")
            currentStation.latitude = double.Parse(child.FirstChild.Value);
          else if (child.Name == "longitude")
            currentStation.longitude = double.Parse(child.FirstChild.Value);
          else if (child.Name == "altitude")
            currentStation.altitude = double.Parse(child.FirstChild.Value);
          else if (child.Name == "pressure")
            {
            if (child.ChildNodes.Count > 0)
              currentStation.pressure = double.Parse(child.FirstChild.Value);
            }
          else if (child.Name == "temperature")
            {
            if (child.ChildNodes.Count > 0)
              currentStation.temperature = double.Parse(child.FirstChild.Value);
            }
          else if (child.Name == "humidity")
            {
            if (child.ChildNodes.Count > 0)
              currentStation.humidity = double.Parse(child.FirstChild.Value);
            }
          else if (child.Name == "landingAltitude")
            currentStation.landingAltitude = double.Parse(child.FirstChild.Value);
          }
        // Added even when some children are absent, so a station without a <pressure> element
        // keeps whatever value StationInfo itself gives that field.
        stationInfoList.Add(currentStation);

        // The combo box holds only a text label, not the record, so the two collections match up
        // by position for the entries added here.
        stationDefaultsComboBox.Items.Add("Defaults for " + currentStation.name);
        }
      fs.Close();
      }

    // "Select Solution Defaults" dropdown
    private void LoadXMLOzonesondeSolutionDefaults(string filename)
      {
      ozonesondeSolutionInfoList = new List<OzonesondeSolutionInfo>();
      XmlDocument doc = new XmlDocument();
      using FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
      doc.Load(fs);
      XmlNodeList ozonesondeSolutionInfoNodes = doc.GetElementsByTagName("solution");
      foreach (XmlNode node in ozonesondeSolutionInfoNodes)
        {
        OzonesondeSolutionInfo currentOzonesondeSolutionInfo = new OzonesondeSolutionInfo();
        foreach (XmlNode child in node.ChildNodes)
          {
          // Both name and description need text; an empty <description/> throws when its Value is
          // read.
          if (child.Name == "name")
            currentOzonesondeSolutionInfo.name = child.FirstChild.Value;
          else if (child.Name == "description")
            currentOzonesondeSolutionInfo.description = child.FirstChild.Value;
          }
        ozonesondeSolutionInfoList.Add(currentOzonesondeSolutionInfo);
        // The record itself is the combo box item, so its ToString decides the text shown.
        ozoneSolutionComboBox.Items.Add(currentOzonesondeSolutionInfo);
        }
      fs.Close();
      }

  } //class ConfigForm
} //namespace SkySonde_Client
