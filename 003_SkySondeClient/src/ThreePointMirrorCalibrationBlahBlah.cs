/*
 * Holds a mirror number and three calibration counts; the constructor sets each of them to a fixed
 * default.
 */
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
