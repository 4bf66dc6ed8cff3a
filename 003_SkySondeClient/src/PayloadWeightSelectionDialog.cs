/*
 * A fixed-size WinForms dialog shows payload items with their weights as a checked list, and
 * ticking an item adds its weight to the total. The public constructor supplies a default list of
 * five items. The protected constructor builds the controls from any pair of name and weight
 * arrays given in matching order. TotalWeight is recomputed from the ticked boxes each time it is
 * read.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SkySonde_Client
{
  /// <summary>
  /// Lets the user tick what the balloon carries in flight; TotalWeight is the sum of the ticked
  /// items in grams. The caller reads it only after OK.
  /// </summary>
  public class PayloadWeightSelectionDialog : Form
  {
    // Typical weights in grams, listed in the same order as their names.
    private readonly double[] itemWeights;

    private CheckedListBox itemsCheckedListBox;
    private Button okButton;
    private Button cancelButton;

    public double TotalWeight
      {
      get
        {
        double total = 0.0;
        // CheckedIndices are list positions, and they match itemWeights positions because the
        // items were added in array order. For example, ticking Radiosonde and Parachute gives 250
        // + 70 = 320.
        foreach (int index in itemsCheckedListBox.CheckedIndices)
          total += itemWeights[index];
        return total;
        }
      }

    public PayloadWeightSelectionDialog()
      : this("Payload Weight", "Check what the balloon carries:",
             new[] { "Radiosonde", "Ozonesonde with interface", "Frost point hygrometer", "Parachute", "Unwinder with line" },
             new[] { 250.0, 600.0, 900.0, 70.0, 100.0 })
      {
      }

    protected PayloadWeightSelectionDialog(string title, string instruction, string[] itemNames, double[] itemWeights)
      {
      this.itemWeights = itemWeights;
      Label instructionLabel = new Label();
      instructionLabel.Text = instruction;
      instructionLabel.Location = new Point(12, 9);
      instructionLabel.AutoSize = true;

      itemsCheckedListBox = new CheckedListBox();
      itemsCheckedListBox.CheckOnClick = true;
      itemsCheckedListBox.Location = new Point(12, 30);
      itemsCheckedListBox.Size = new Size(300, 100);
      // The loop runs over the length of itemNames, so itemWeights must be at least as long or the
      // indexing throws.
      for (int ii = 0; ii < itemNames.Length; ii++)
        itemsCheckedListBox.Items.Add(string.Format("{0} ({1:0} g)", itemNames[ii], itemWeights[ii]));

      okButton = new Button();
      okButton.Text = "OK";
      okButton.Location = new Point(156, 140);
      okButton.Size = new Size(75, 23);
      // Setting DialogResult on the button closes the dialog with that result, so no click handler
      // is needed.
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
      // Enter acts as OK and Escape acts as Cancel.
      AcceptButton = okButton;
      CancelButton = cancelButton;
      ClientSize = new Size(324, 175);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = title;
      }
  } //class PayloadWeightSelectionDialog
} //namespace SkySonde_Client
