/*
 * Holds a mirror number and three integer calibration values as public fields, which the
 * constructor fills with fixed defaults.
 */
using Microsoft.Win32;
using System.Windows.Forms;

namespace SkySonde_Client
{
    public class ThreePointMirrorCalibrationBlahBlah
    {
        public int mirrorNumber;
        public int cal0;
        public int cal45;
        public int cal79;

        public ThreePointMirrorCalibrationBlahBlah()
        {
            mirrorNumber = 9999;
            cal0 = 2425;
            cal45 = 18301;
            cal79 = 139688;
        }
    }
}
