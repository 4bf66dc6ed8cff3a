/*
 * Runs the balloon tab of the configuration form. It copies weights from a chosen balloon type,
 * from the weight dialogs or from a default configuration into the tab's text boxes. It computes
 * the payoff weight from the station-tab readings and the balloon fields through
 * PayoffWeightCalculator. It also keeps a feet reading beside the unwinder length, sets a ceiling
 * from the rise-rate choice and shows help text. Weights are written with one decimal, and a
 * payoff error is shown in a message box and clears the result box.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SkySonde_Client
{
	public partial class ConfigForm : Form
	{
		/// <summary>
		/// Paints the calibration label red while SelectedIndex is -1, meaning no mirror number is
		/// selected, and back to the normal text colour once one is.
		/// </summary>
		private void TestHygrometerNumberComboBoxForBackgroundColorSetting()
		{
			if (hygroMirrorNumberComboBox.SelectedIndex < 0)
			{
				hygroMirrorCalLabel.ForeColor = System.Drawing.Color.Red;
			}
			else
			{
				hygroMirrorCalLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			}
		}

		// Called when the selected item has changed.  This happens when the user selects
		// an item or when we update the combo box element text.
		private void hygroMirrorNumberComboBox_SelectedIndexChanged(object sender,
			System.EventArgs e)
		{
			TestHygrometerNumberComboBoxForBackgroundColorSetting();
		}

		private void balloonTypeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(balloonTypeComboBox.SelectedItem != null)
			{
				BalloonTypeAndWeight type = ((BalloonTypeAndWeight) balloonTypeComboBox.SelectedItem);
				// The "0.0" format keeps one decimal, so a weight of 1200 shows as "1200.0".
				balloonWeightTextBox.Text = String.Format("{0:0.0}",type.Weight);
			}
		}

		private void balloonOtherWeightWhileFillingButton_Click(object sender, System.EventArgs e)
		{
			using BalloonOtherWeightWhileFillingSelectionDialog dialog = new BalloonOtherWeightWhileFillingSelectionDialog();
			DialogResult dr = dialog.ShowDialog();
			// Only OK copies the dialog's total; cancelling leaves the existing text untouched.
			if(dr == DialogResult.OK)
			{
				otherWeightWhileFillingTextBox.Text = String.Format("{0:0.0}",dialog.TotalWeight);
			}
		}

		private void payloadWeightButton_Click(object sender, System.EventArgs e)
		{
			using PayloadWeightSelectionDialog dialog = new PayloadWeightSelectionDialog();
			DialogResult dr = dialog.ShowDialog();
			if(dr == DialogResult.OK)
			{
				payloadWeightTextBox.Text = String.Format("{0:0.0}",dialog.TotalWeight);
			}
		}

		private void calculatePayoffWeightButton_Click(object sender, System.EventArgs e)
		{
			// Make sure that we have valid information in the ptu/location fields.
			double stationPressure;
			double stationTemperature;
			double stationHumidity;
			double stationAltitude;
			double stationLatitude;
			// All five station values are parsed before any balloon field, so a bad station entry
			// gets its own message, clears the result and stops before the calculation.
			try
			{
				stationPressure = double.Parse(stationPressureTextBox.Text);
				stationTemperature = double.Parse(stationTemperatureTextBox.Text);
				stationHumidity = double.Parse(stationHumidityTextBox.Text);
				stationAltitude = double.Parse(stationAltitudeTextBox.Text);
				stationLatitude = double.Parse(stationLatitudeTextBox.Text);
			}
			catch(Exception exception)
			{
				MessageBox.Show(this,"Invalid ptu/lat/alt field from station tab for payoff calculation: " + exception.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				fillingPayoffWeightTextBox.Text = "";
				return;
			}

			try
			{
				// Helium needs the exact text "Helium", while any text containing "Hydrogen"
				// selects hydrogen; anything else throws and lands in the catch below.
				PayoffWeightCalculator.FillGasType fillGasType = PayoffWeightCalculator.FillGasType.Helium;
				if (balloonFillGasComboBox.Text == "Helium")
				{
					fillGasType = PayoffWeightCalculator.FillGasType.Helium;
				}
				else if (balloonFillGasComboBox.Text.Contains("Hydrogen"))
				{
					fillGasType = PayoffWeightCalculator.FillGasType.Hydrogen;
				}
				else
				{
					throw new Exception("Unrecognized fill gas type");
				}

				double balloonWeight = double.Parse(balloonWeightTextBox.Text);

				// A blank or whitespace-only box counts as zero, whereas the balloon, payload and
				// lift fields must all parse.
				double otherWeightWhileFilling = 0.0;
				if (otherWeightWhileFillingTextBox.Text.Trim() != "")
				{
					otherWeightWhileFilling = double.Parse(otherWeightWhileFillingTextBox.Text);
				}

				double payloadWeight = double.Parse(payloadWeightTextBox.Text);
				double liftPercentage = double.Parse(liftPercentageTextBox.Text);
			
				double payoffWeight = PayoffWeightCalculator.CalculatePayoffMass(
					fillGasType, 
					balloonWeight,
					otherWeightWhileFilling,
					payloadWeight,
					liftPercentage,
					stationLatitude,
					stationAltitude,
					stationPressure,
					stationTemperature,
					stationHumidity);

				fillingPayoffWeightTextBox.Text = String.Format("{0:0.0}",payoffWeight);
			}
			catch(Exception exception)
			{
				// Catches the unknown-gas exception, any parse failure of the balloon fields and
				// anything thrown by the calculator, and blanks the result so no stale value
				// remains.
				MessageBox.Show(this,"Invalid field for payoff calculation: " + exception.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				fillingPayoffWeightTextBox.Text = "";
			}
		}

		private void liftPercentageQuestionButton_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show(
				this,
				"The \"Lift Percentage\" is the ratio of net upwards force to weight force.  This is typically set to 35% for balloons < 3000 g, and 13% for 3000 g and up (saves helium and prevents stressing the latex).  ",
				"Lift Percentage Help",
				MessageBoxButtons.OK,
				MessageBoxIcon.Information);
	
		}

		private void fillGasQuestionButton_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show(
				this,
				"Hydrogen and helium are the most commonly used lift gases.  Although helium is twice as heavy as (diatomic) hydrogen, they are both significantly lighter than air, making the buoyancy difference small.",
				"Fill Gas Help",
				MessageBoxButtons.OK,
				MessageBoxIcon.Information);

		}

		private void unwinderLengthComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// This handler converts only when a list item is selected. The TextChanged handler
			// below converts whatever typed text parses. Text that does not parse leaves the label
			// as it was.
			if (unwinderLengthComboBox.SelectedIndex >= 0 &&
				double.TryParse(unwinderLengthComboBox.Text, out double lengthInM))
			{
				// The "0." format rounds to whole feet, e.g. 30 m gives 98.4252, shown as "(98
				// ft)".
				double lengthInFt = 3.28084 * lengthInM;
				unwinderUnitConversionLabel.Text = String.Format("({0:0.} ft)", lengthInFt);
			}
		}

		private void unwinderLengthComboBox_TextChanged(object sender, System.EventArgs e)
		{
			if (double.TryParse(unwinderLengthComboBox.Text, out double lengthInM))
			{
				double lengthInFt = 3.28084 * lengthInM;
				unwinderUnitConversionLabel.Text = String.Format("({0:0.} ft)", lengthInFt);
			}
		}

		private void defaultBalloonConfigurationComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DefaultConfiguration config = (DefaultConfiguration) defaultBalloonConfigurationComboBox.SelectedItem;
			if (config != null)
			{
				// The balloon type is set before the balloon weight. If setting the type selects a
				// list item, its handler writes that type's weight, and the next line overwrites
				// it with the configuration's own value.
				balloonFillGasComboBox.SelectedIndex = 0;
				balloonTypeComboBox.Text = config.BalloonType;
				balloonWeightTextBox.Text = config.BalloonWeight;
				otherWeightWhileFillingTextBox.Text = config.OtherWeightWhileFilling;
				payloadWeightTextBox.Text = config.PayloadWeight;
				fillingPayoffWeightTextBox.Text = config.PayoffWeight;
				liftPercentageTextBox.Text = config.LiftPercentage;
				unwinderLengthComboBox.Text = config.UnwinderLength;
				parachuteTypeComboBox.Text = config.ParachuteType;
			}
		}

		private void defaultBalloonConfigurationComboBox_Leave(object sender, System.EventArgs e)
		{
			// Restores the prompt when focus leaves, so the box reads as a load command rather
			// than showing the last configuration loaded.
			defaultBalloonConfigurationComboBox.Text = "Load Default Balloon Config...";
		}

		private void riseRatesForPredictionComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Are we commanding a valved or a bursting balloon?
			string       item       = riseRatesForPredictionComboBox.Text.ToLower();
			// Lowercasing makes the match case-insensitive. "bursting" wins if both words appear,
			// and text with neither leaves the ceiling as it was.
			if(item.Contains("bursting"))
			{
				balloonCeilingForPredictionTextBox.Text = String.Format("{0:0}",32000);
			}
			else if(item.Contains("valved"))
			{
				balloonCeilingForPredictionTextBox.Text = String.Format("{0:0}",28000);
			}

		}

		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose; the finalizer path
			// (disposing false) goes straight to the base class.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
