using System.Drawing;
using System.Windows.Forms;

namespace SkySonde_Client
{
  /// <summary>
  /// Lets the user tick what hangs on the balloon while it is filled and comes off before launch;
  /// TotalWeight is the sum of the ticked items in grams. The caller reads it only after OK.
  /// </summary>
  public class BalloonOtherWeightWhileFillingSelectionDialog : Form
  {
    // Typical weights in grams, listed in the same order as itemNames.
    private static readonly string[] itemNames = { "Filling nozzle", "Nozzle clamp", "Hose end resting on the nozzle" };
    private static readonly double[] itemWeights = { 300.0, 50.0, 150.0 };

    private CheckedListBox itemsCheckedListBox;
    private Button okButton;
    private Button cancelButton;

    public double TotalWeight
      {
      get
        {
        double total = 0.0;
        foreach (int index in itemsCheckedListBox.CheckedIndices)
          total += itemWeights[index];
        return total;
        }
      }

    public BalloonOtherWeightWhileFillingSelectionDialog()
      {
      Label instructionLabel = new Label();
      instructionLabel.Text = "Check what hangs on the balloon while filling:";
      instructionLabel.Location = new Point(12, 9);
      instructionLabel.AutoSize = true;

      itemsCheckedListBox = new CheckedListBox();
      itemsCheckedListBox.CheckOnClick = true;
      itemsCheckedListBox.Location = new Point(12, 30);
      itemsCheckedListBox.Size = new Size(300, 100);
      for (int ii = 0; ii < itemNames.Length; ii++)
        itemsCheckedListBox.Items.Add(string.Format("{0} ({1:0} g)", itemNames[ii], itemWeights[ii]));

      okButton = new Button();
      okButton.Text = "OK";
      okButton.Location = new Point(156, 140);
      okButton.Size = new Size(75, 23);
      okButton.DialogResult = DialogResult.OK;

      cancelButton = new Button();
      cancelButton.Text = "Cancel";
      cancelButton.Location = new Point(237, 140);
      cancelButton.Size = new Size(75, 23);
      cancelButton.DialogResult = DialogResult.Cancel;

      Controls.Add(instructionLabel);
      Controls.Add(itemsCheckedListBox);
      Controls.Add(okButton);
      Controls.Add(cancelButton);
      AcceptButton = okButton;
      CancelButton = cancelButton;
      ClientSize = new Size(324, 175);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Other Weight While Filling";
      }
  } //class BalloonOtherWeightWhileFillingSelectionDialog
} //namespace SkySonde_Client
