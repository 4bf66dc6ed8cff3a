/*
 * Builds three check boxes and OK/Cancel buttons in code, and each box starts from the matching
 * constructor argument. The properties are read-only and return the boxes' current state. Their
 * values therefore mean the user's choice only when ShowDialog returned OK. After Cancel they
 * still return whatever the boxes were left at.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SkySonde_Client
{
  /// <summary>
  /// Three start-up options of a flight, opened from the configuration dialog. The check boxes
  /// start from the values handed in; the caller reads the properties back only after OK.
  /// </summary>
  public class AdvancedConfigOptionsDialog : Form
  {
    private CheckBox forceInitialLaunchDetectCheckBox;
    private CheckBox enableDataDisplayInitiallyCheckBox;
    private CheckBox useSurfacePressureForGeopotInitCheckBox;
    private Button okButton;
    private Button cancelButton;

    /// <summary>
    /// The properties have no setters, so the constructor is the only way to give a box its
    /// starting value.
    /// </summary>
    public bool ForceInitialLaunchDetect
      {
      get { return forceInitialLaunchDetectCheckBox.Checked; }
      }
    public bool EnableDataDisplayInitially
      {
      get { return enableDataDisplayInitiallyCheckBox.Checked; }
      }
    public bool UseSurfacePressureForGeopotInit
      {
      get { return useSurfacePressureForGeopotInitCheckBox.Checked; }
      }

    public AdvancedConfigOptionsDialog(bool forceInitialLaunchDetect, bool enableDataDisplayInitially, bool useSurfacePressureForGeopotInit)
      {
      forceInitialLaunchDetectCheckBox = new CheckBox();
      forceInitialLaunchDetectCheckBox.Text = "Force launch detection at the first packet (start in flight mode)";
      // The rows are 28 pixels apart, at y 12, 40 and 68.
      forceInitialLaunchDetectCheckBox.Location = new Point(12, 12);
      forceInitialLaunchDetectCheckBox.AutoSize = true;
      forceInitialLaunchDetectCheckBox.Checked = forceInitialLaunchDetect;

      enableDataDisplayInitiallyCheckBox = new CheckBox();
      enableDataDisplayInitiallyCheckBox.Text = "Enable data display and plotting at start";
      enableDataDisplayInitiallyCheckBox.Location = new Point(12, 40);
      enableDataDisplayInitiallyCheckBox.AutoSize = true;
      enableDataDisplayInitiallyCheckBox.Checked = enableDataDisplayInitially;

      useSurfacePressureForGeopotInitCheckBox = new CheckBox();
      useSurfacePressureForGeopotInitCheckBox.Text = "Use the station surface pressure to start the geopotential altitude";
      useSurfacePressureForGeopotInitCheckBox.Location = new Point(12, 68);
      useSurfacePressureForGeopotInitCheckBox.AutoSize = true;
      useSurfacePressureForGeopotInitCheckBox.Checked = useSurfacePressureForGeopotInit;

      okButton = new Button();
      okButton.Text = "OK";
      okButton.Location = new Point(312, 104);
      okButton.Size = new Size(75, 23);
      // Setting DialogResult on the button closes the modal dialog with OK without a click
      // handler.
      okButton.DialogResult = DialogResult.OK;

      cancelButton = new Button();
      cancelButton.Text = "Cancel";
      cancelButton.Location = new Point(393, 104);
      cancelButton.Size = new Size(75, 23);
      // In the same way, this button closes the dialog with Cancel.
      cancelButton.DialogResult = DialogResult.Cancel;

      Controls.Add(forceInitialLaunchDetectCheckBox);
      Controls.Add(enableDataDisplayInitiallyCheckBox);
      Controls.Add(useSurfacePressureForGeopotInitCheckBox);
      Controls.Add(okButton);
      Controls.Add(cancelButton);
      // Enter triggers OK and Esc triggers Cancel.
      AcceptButton = okButton;
      CancelButton = cancelButton;
      // 480 by 139 fits Cancel's right edge at 393 + 75 = 468 and the buttons' bottom at 104 + 23
      // = 127, which leaves a 12-pixel margin on the right and at the bottom.
      ClientSize = new Size(480, 139);
      // A fixed border with no maximize or minimize box keeps the layout above from being
      // stretched. CenterParent opens the dialog over its owner.
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Advanced Options";
      }
  } //class AdvancedConfigOptionsDialog
} //namespace SkySonde_Client
