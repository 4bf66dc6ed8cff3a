using System;
using System.Collections.Generic;
using System.Linq;

namespace SkySonde_Client.PumpEfficiency
{
    /// <summary>
    /// A pump efficiency correction: the factor by which the ozonesonde pump's time to pump
    /// 100 ml is multiplied at a given pressure, as listed in pumpEff.xml.
    /// </summary>
    public abstract class PumpEfficiency
    {
        public string Name { get; protected set; }
        public string Description { get; protected set; }

        /// <param name="pressure">Pressure in hPa.</param>
        public abstract double GetPumpEfficiencyCorrection(double pressure);

        /// <summary>
        /// The line written to the .de1 header that names the correction and its values.
        /// </summary>
        public abstract void GetHeaderDescriptionOutput(out string headerDescription);
    }

    /// <summary>
    /// Correction given as a cubic polynomial in log10 of the pressure in hPa:
    /// PC0 + PC1 x + PC2 x^2 + PC3 x^3.
    /// </summary>
    public class CubicCoeffPumpEfficiency : PumpEfficiency
    {
        private readonly double pc0, pc1, pc2, pc3;

        public CubicCoeffPumpEfficiency(string name, string description, double pc0, double pc1, double pc2, double pc3)
        {
            Name = name;
            Description = description;
            this.pc0 = pc0;
            this.pc1 = pc1;
            this.pc2 = pc2;
            this.pc3 = pc3;
        }

        public override double GetPumpEfficiencyCorrection(double pressure)
        {
            double x = Math.Log10(pressure);
            return pc0 + x * (pc1 + x * (pc2 + x * pc3));
        }

        public override void GetHeaderDescriptionOutput(out string headerDescription)
        {
            headerDescription = string.Format("     Pump efficiency correction = {0} (cubic in log10 p: {1}, {2}, {3}, {4})", Name, pc0, pc1, pc2, pc3);
        }
    }

    /// <summary>
    /// Correction given as pressure/correction pairs, interpolated linearly in log pressure and
    /// held at the end values outside the listed range. With no pairs the correction is 1.
    /// </summary>
    public class PressureCorrPairsPumpEfficiency : PumpEfficiency
    {
        private readonly List<double> pressures;
        private readonly List<double> corrections;

        public PressureCorrPairsPumpEfficiency()
            : this("None", "", new List<double>(), new List<double>())
        {
        }

        public PressureCorrPairsPumpEfficiency(string name, string description, List<double> pressures, List<double> corrections)
        {
            Name = name;
            Description = description;
            // Kept in falling pressure order, as a flight passes them.
            var pairs = pressures.Zip(corrections, (p, c) => new { p, c }).OrderByDescending(pc => pc.p).ToList();
            this.pressures = pairs.Select(pc => pc.p).ToList();
            this.corrections = pairs.Select(pc => pc.c).ToList();
        }

        public override double GetPumpEfficiencyCorrection(double pressure)
        {
            if (pressures.Count == 0)
                return 1.0;
            if (pressure >= pressures[0])
                return corrections[0];
            for (int i = 1; i < pressures.Count; i++)
            {
                if (pressure >= pressures[i])
                {
                    double f = Math.Log(pressures[i - 1] / pressure) / Math.Log(pressures[i - 1] / pressures[i]);
                    return corrections[i - 1] + f * (corrections[i] - corrections[i - 1]);
                }
            }
            return corrections[corrections.Count - 1];
        }

        public override void GetHeaderDescriptionOutput(out string headerDescription)
        {
            headerDescription = "     Pump efficiency correction = " + Name + " (" +
                string.Join(", ", pressures.Select((p, i) => p + " hPa: " + corrections[i])) + ")";
        }
    }
}
