using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using RadiosondeParsingLibrary;
using SkySonde_Client;
using SkySonde_Client.Packets;
using SkySonde_Client.PumpEfficiency;
using Xunit;
using Settings = SkySonde_Client.Properties.Settings;

namespace SkySonde.Tests
{
    /// <summary>
    /// The program's data path as PacketProcessor drives it: the parser's events hand each packet
    /// to ProcessMeasurements / ParsePacket, and Calculations runs with the arguments
    /// PacketProcessor passes (station values first, then the sonde's latest pressure and altitude).
    /// Derived values are checked against formulas written out here.
    /// </summary>
    public class CoreCalculationTests : IDisposable
    {
        const string PtuExample = "01010000CD8B0166089411340000";
        const string PtuxExample = "01040000CD8B016608941134600930F82C010000";
        const string GpsExample = "0102000020420000D2C2C819080C22380000";
        const string GpsxExample = "0105000020420000D2C2C819080000A040000020C10000A03F0C22380000";
        const string OzoneExample = "010308010007D00BB83C5A0000";
        static readonly DateTime T0 = new DateTime(2026, 6, 1, 12, 0, 0);
        const PacketProcessor.PressureAltitudeDataSource Radiosonde = PacketProcessor.PressureAltitudeDataSource.radiosonde;

        readonly IMet1Parser parser = new IMet1Parser();
        PTUXData ptux = new PTUXData(Radiosonde);
        readonly GPSData gps = new GPSData(Radiosonde);
        readonly OzoneData ozone = new OzoneData();
        readonly HygroData hygro = new HygroData(Radiosonde);
        HygroCalPacket hygroCal;
        readonly List<string> status = new List<string>();
        int ptuEvents, gpsEvents;

        public CoreCalculationTests()
        {
            // The program runs from its output folder, where its data files are (CodeBase: xunit shadow-copies).
            Environment.CurrentDirectory = Path.GetDirectoryName(new Uri(typeof(PTUXData).Assembly.CodeBase).LocalPath);
            parser.PTUReceived += (t, m) => { ptuEvents++; Assert.True(ptux.ProcessMeasurements(t, m)); };
            parser.GPSReceived += (t, m) => { gpsEvents++; Assert.True(gps.ProcessMeasurements(t, m)); };
            parser.XDATAReceived += OnXdata;
            ErrorStatusHandler.CallbackShowStatusMessage = status.Add;
        }

        public void Dispose() => ErrorStatusHandler.CallbackShowStatusMessage = null;

        // PacketProcessor.XDATAReceived / ProcessOzoneXDATA / ProcessHygrometerXDATA dispatch.
        void OnXdata(DateTime t, string s)
        {
            byte id = Convert.ToByte(s.Substring(6, 2), 16);
            if (id == 1 || id == 3) { Assert.True(ozone.ParsePacket(s, t)); return; }
            Assert.Equal(16, id);
            byte type = Convert.ToByte(s.Substring(10, 2), 16);
            if (type == 0 || type == 4) Assert.True(hygro.ParsePacket(s, t));
            else hygroCal = new HygroCalPacket(s, type, t);
        }

        void Feed(string hex, int second = 0) => parser.ParsePacket(T0.AddSeconds(second), hex);

        static void Station(double p, double t, double rh, double alt, double lat, double lon)
        {
            Settings s = Settings.Default;
            s.stationPressure = p; s.stationTemperature = t; s.stationHumidity = rh;
            s.stationAltitude = alt; s.stationLatitude = lat; s.stationLongitude = lon;
            s.applySolarRadiationCorrection = false;
        }

        // PacketProcessor.GetPTUAltForCalculations with the radiosonde as pressure/altitude source.
        void Inputs(InstrumentData d, out double p, out double t, out double rh, out double alt)
        {
            Settings s = Settings.Default;
            if (!d.PacketCalcsInitialized) { p = s.stationPressure; t = s.stationTemperature; rh = s.stationHumidity; alt = s.stationAltitude; return; }
            bool latest = ptux.PacketDataInitialized && ptux.PacketCalcsInitialized;
            p = latest ? ptux.Pressure : double.NaN;
            alt = latest ? ptux.Altitude : double.NaN;
            t = ptux.Temperature; rh = ptux.Humidity;
        }

        // PacketProcessor.CalculationsBeforeOutput before flight mode (no wind calculator yet).
        void CalcPtu() { Inputs(ptux, out double p, out _, out _, out double a); ptux.Calculations(p, a, Settings.Default.stationLatitude, Settings.Default.stationLongitude, false, true, true); }
        void CalcGps() { Inputs(gps, out double p, out double t, out double rh, out double a); gps.Calculations(p, a, t, rh, null); }
        void CalcOzone(PumpEfficiency pe) { Inputs(ozone, out double p, out _, out _, out _); ozone.Calculations(p, pe, false, true); }
        void CalcHygro(ThermistorCalibrations.Calibration cal) { Inputs(hygro, out double p, out double t, out double rh, out double a); hygro.Calculations(p, a, t, rh, cal, false, true); }

        // Hex helpers for hand-made packets.
        static string Lsb(long v, int bytes)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < bytes; i++) sb.Append(((v >> (8 * i)) & 0xFF).ToString("X2"));
            return sb.ToString();
        }
        static string Ptu(double p, double t, double rh, double v) =>
            "01010000" + Lsb((long)Math.Round(p * 100), 3) + Lsb((long)Math.Round(t * 100), 2) + Lsb((long)Math.Round(rh * 100), 2) + Lsb((long)Math.Round(v * 10), 1) + "0000";
        static string FloatMsb(float f) => BitConverter.ToUInt32(BitConverter.GetBytes(f), 0).ToString("X8");

        // Independent physics: Bolton (1980) over water, Murphy & Koop (2005) over ice, both hPa.
        static double Ew(double t) => 6.112 * Math.Exp(17.67 * t / (t + 243.5));
        static double Ei(double t) { double k = t + 273.15; return Math.Exp(9.550426 - 5723.265 / k + 3.53068 * Math.Log(k) - 0.00728332 * k) / 100; }
        static double Solve(Func<double, double> rising, double target)
        {
            double lo = -100, hi = 50;
            for (int i = 0; i < 100; i++) { double m = (lo + hi) / 2; if (rising(m) < target) lo = m; else hi = m; }
            return (lo + hi) / 2;
        }
        static double Tv(double p, double t, double rh) => (t + 273.15) / (1 - Ew(t) * rh / 100 / p * (1 - 0.622));
        static double Haversine(double lat1, double lon1, double lat2, double lon2)
        {
            double r = Math.PI / 180, a = Math.Pow(Math.Sin((lat2 - lat1) * r / 2), 2) + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Pow(Math.Sin((lon2 - lon1) * r / 2), 2);
            return 2 * 6371.0 * Math.Asin(Math.Sqrt(a));
        }
        static void Near(double expected, double actual, double tolerance) =>
            Assert.True(Math.Abs(expected - actual) <= tolerance, $"expected {expected} +- {tolerance}, got {actual}");

        void AssertPtu(double p, double t, double rh, double v)
        {
            Assert.Equal(p, ptux.Pressure, 6); Assert.Equal(t, ptux.Temperature, 6);
            Assert.Equal(rh, ptux.Humidity, 6); Assert.Equal(v, ptux.BatteryVoltage, 6);
        }

        void AssertDerived(double p, double t, double rh, double frostPoint)
        {
            Near(frostPoint, ptux.Frostpoint, 0.05);
            double e = Ew(t) * rh / 100;
            Near(e / (p - e) * 1e6, ptux.WaterVaporMixingRatio, 0.003 * ptux.WaterVaporMixingRatio);
            Near((t + 273.15) * Math.Pow(1000 / p, 2.0 / 7.0), ptux.Theta, 1e-9);
        }

        [Fact]
        public void PtuAndPtuxExamples_DecodeAndGiveAltitudeFrostPointMixingRatioTheta()
        {
            Station(1013.25, 21.5, 45, 100, 40, -105);
            Feed(PtuExample);
            AssertPtu(1013.25, 21.5, 45, 5.2);
            Assert.Equal(0, ptux.InternalTemperature);
            CalcPtu();
            Assert.Equal(100, ptux.Altitude, 6); // the first packet is placed at the station
            AssertDerived(1013.25, 21.5, 45, Solve(Ew, Ew(21.5) * 0.45)); // above 0 C: the dew point

            Feed(PtuxExample);
            AssertPtu(1013.25, 21.5, 45, 5.2);
            Assert.Equal(new[] { 24.0, -20.0, 3.0 }, new[] { ptux.InternalTemperature, ptux.PressureSensorTemperature, ptux.HumiditySensorTemperature });
            CalcPtu();

            Feed(Ptu(800, -5, 60, 5.1));
            CalcPtu();
            // Hypsometric equation with the mean virtual temperature of the layer.
            Near(100 + 287.05 / 9.80665 * Math.Log(1013.25 / 800) * (Tv(1013.25, 21.5, 45) + Tv(800, -5, 60)) / 2, ptux.Altitude, 0.5);
            AssertDerived(800, -5, 60, Solve(Ei, Ew(-5) * 0.60)); // below 0 C: the frost point
        }

        [Fact]
        public void GpsAndGpsxExamples_DecodeAndGiveGpsPressureAndDistanceFromStation()
        {
            Station(840, 20, 40, 1600, 40, -105.5);
            Feed(Ptu(840, 15, 40, 5.0));
            CalcPtu();

            Feed(GpsExample);
            Assert.Equal(new[] { 40.0, -105.0, 1600 }, new[] { gps.Latitude, gps.Longitude, gps.Altitude });
            Assert.Equal(new[] { 8, 12, 34, 56 }, new[] { gps.NumSats, gps.Hour, gps.Minute, gps.Second });
            Assert.True(double.IsNaN(gps.EastVelocity));
            CalcGps();
            Assert.Equal(840, gps.GPSPressure, 9); // the first fix takes the station pressure
            Near(Haversine(40, -105.5, 40, -105), gps.DistanceFromLaunch, 1e-6);

            Feed(GpsxExample);
            Assert.Equal(new[] { 5.0, -10.0, 1.25 }, new[] { gps.EastVelocity, gps.NorthVelocity, gps.UpVelocity });
            Assert.Equal(new[] { 8, 12, 34, 56 }, new[] { gps.NumSats, gps.Hour, gps.Minute, gps.Second });
            CalcGps();

            Feed(GpsExample.Substring(0, 20) + Lsb(2100 + 5000, 2) + GpsExample.Substring(24));
            Assert.Equal(2100, gps.Altitude);
            CalcGps();
            // 500 m higher at the sonde's 15 C, 40 %: p = p0 exp(-g dz / (Rd Tv)), normal gravity at 40 deg.
            double s2 = Math.Pow(Math.Sin(40 * Math.PI / 180), 2);
            double g = 9.7803267714 * (1 + 0.00193185138639 * s2) / Math.Sqrt(1 - 0.00669437999013 * s2) - 3.086e-6 * 2100;
            Near(840 * Math.Exp(-g * 500 / (287.05 * Tv(840, 15, 40))), gps.GPSPressure, 0.01);

            // A point reached westward across the date line has its longitude wrapped into range.
            Near(179.9, ExtraCalculations.DestinationGivenDistanceAndBearingFromStartLatLon(Haversine(0, -179.9, 0, 179.9), 270, 0, -179.9).longitude, 1e-6);
        }

        [Fact]
        public void Wind_FromFixesASecondApart_ADiscardedFixLeavesTheIntervalWhole()
        {
            var wind = new WindCalculator(40, -105);
            double step = 0.6 / (Haversine(40, -105, 40, -104) * 1000); // 0.6 m east, under the 1 m a sample needs
            for (int s = 0; s <= 4; s++)
                wind.UpdateWinds(40, -105 + s * step, T0.AddSeconds(s));
            Near(0.6, wind.WindSpeed, 0.01);
            Near(270, wind.WindDirection, 0.1); // drifting east: wind from the west
        }

        [Fact]
        public void PacketOfWrongLength_RaisesNoEventAndIsReported()
        {
            Feed(PtuExample + "00");
            Feed(GpsExample.Substring(0, 34));
            Assert.Equal(0, ptuEvents + gpsEvents);
            Assert.False(ptux.PacketDataInitialized);
            Assert.Equal(2, status.Count(m => m.Contains("wrong packet length")));
            Feed(PtuExample);
            Assert.Equal(1, ptuEvents);
        }

        [Fact]
        public void HygrometerFrostPoint_UsesCalibrationFromShippedFile()
        {
            Station(1013.25, 21.5, 45, 100, 40, -105);
            Settings.Default.hygroMirrorNumber = "2345";
            var cal = new ThermistorCalibrations().GetCalibration(Settings.Default.hygroMirrorNumber);
            const int counts = 17586; // about 18301 ohm on the 49.9 kohm divider
            // Bytes: 2 length 25, 3 hygrometer, 4 chain, 5 data type 0; then MSB-first frost coverage,
            // filtered coverage, sunlight, low sunlight, frost point ADC, optics block temperature,
            // optics heat, mirror heat, pressure (1/10 hPa), sensor temperature, AVR frost point, battery.
            Feed("010319100000" + "0100" + "0100" + "0000" + "0000" + counts.ToString("X4") + "8000" + "0000" + "0000" + "0BB8" + "00C8" + "D3" + "5A" + "0000");
            Assert.Equal(counts, hygro.FrostpointADC);
            Assert.Equal(300.0, hygro.Pressure, 6);
            CalcHygro(cal);
            double lnR = Math.Log(49.9e3 * counts / (65535.0 - counts));
            // Fit of mirror 2345 in thermistor_calibrations.xml: 1/T = c0 + c1 ln R + c2 ln^2 R.
            Near(1 / (1.2612954545e-03 + 2.6870763433e-04 * lnR + 5.0296415090e-06 * lnR * lnR) - 273.15, hygro.FrostpointTemperature, 1e-6);
            Near(-45, hygro.FrostpointTemperature, 0.01); // the file's calibration point 18301 ohm at -45 C
        }

        [Fact]
        public void HygrometerCalibrationPackets_DecodeMirrorAndCalibration()
        {
            // Type 1: mirror number, resistances at 0, -45 (2 bytes each) and -79 C (4 bytes).
            Feed("01030D100001" + "0929" + "0979" + "477D" + "000221A8" + "0000");
            Assert.Equal(2345, hygroCal.MirrorNumber);
            Assert.Equal(new List<int> { 2425, 18301, 139688 }, hygroCal.Fit3PointCalList);
            Assert.False(hygroCal.IsFitHighQuality());

            // Type 3: mirror number, six float32 coefficients, firmware version 2.5.
            float[] c = { 1.26e-3f, 2.69e-4f, 5.03e-6f, -1.5e-7f, 2.0e-9f, -3.0e-11f };
            Feed("01031F100003" + "0929" + string.Concat(c.Select(FloatMsb)) + "02" + "05" + "0000");
            Assert.Equal(2345, hygroCal.MirrorNumber);
            Assert.True(hygroCal.IsFitHighQuality());
            Assert.Equal(c.Select(f => (double)f), hygroCal.FitHighQuality6PointCoeffList);
            Assert.Equal(new[] { 2, 5 }, new[] { hygroCal.VersionMajor, hygroCal.VersionMinor });
        }

        [Fact]
        public void OzonePartialPressure_UsesPumpEfficiencyFromShippedFile()
        {
            Station(1013.25, 21.5, 45, 100, 40, -105);
            Settings s = Settings.Default;
            s.ozoneCellBackground = 0.05; s.ozonePumpFlowrate = 28.5; s.ozoneRHFlowrateCorrection = 2.0;
            s.pumpEfficiencyCorrection = "Komhyr 1986";
            // As the configuration dialog's OK builds it from pumpEff.xml.
            var settings = new ProgramSettings();
            var pec = settings.PumpEffCorrectionList.Find(p => p.Name == s.pumpEfficiencyCorrection);
            settings.PumpEff = pec.IsCubicPoly
                ? (PumpEfficiency)new CubicCoeffPumpEfficiency(pec.Name, pec.Description, pec.PC0, pec.PC1, pec.PC2, pec.PC3)
                : new PressureCorrPairsPumpEfficiency(pec.Name, pec.Description, pec.Pressures, pec.Corrections);
            Func<double, double> expected = corr => 0.00043085 * (2.0 - 0.05) * (30.0 + 273.15) * 28.5 * corr * (1 + 2.0 / 100);

            Feed(OzoneExample);
            Assert.Equal(new[] { 2.0, 30.0, 60, 9.0 }, new[] { ozone.CellCurrent, ozone.PumpTemperature, ozone.PumpCurrent, ozone.BatteryVoltage });
            CalcOzone(settings.PumpEff); // at the station's 1013.25 hPa: Komhyr 1.000
            Near(expected(1.000), ozone.OzonePartialPressure, 1e-9);

            Feed(Ptu(10, -50, 1, 4.8));
            CalcPtu();
            Feed(OzoneExample);
            CalcOzone(settings.PumpEff); // at the sonde's 10 hPa: Komhyr 1.055
            Near(expected(1.055), ozone.OzonePartialPressure, 1e-9);
            Near(expected(1.055) / 10 * 10, ozone.OzoneMixingRatio, 1e-9); // mPa / hPa * 10 = ppmv

            // A sample without pressure before the ascent is not kept: the ascent integrates from 10 hPa.
            ozone.Calculations(double.NaN, settings.PumpEff, true, false);
            ozone.Calculations(9, settings.PumpEff, true, true);
            Near(3.948 * (ozone.OzonePartialPressure + expected(1.055)) * Math.Log(10.0 / 9), ozone.TotalColumnOzone, 1e-9);
        }

        // PacketProcessor.PTUReceived before flight: calculate the previous record, take the new
        // packet, then test its pressure with the latest altitude. Returns the number of falling
        // packets after 40 steady ones at which launch is detected (0 or less: during the steady part).
        int FallingPacketsUntilLaunch(double hPaPerPacket, LaunchDetector detector)
        {
            ptux = new PTUXData(Radiosonde);
            for (int i = 0; i < 100; i++)
            {
                if (ptux.PacketDataInitialized) CalcPtu();
                Feed(Ptu(840 - Math.Max(0, i - 39) * hPaPerPacket, 15, 40, 5.0), i);
                if (ptux.PacketCalcsInitialized && ptux.Altitude > 0 && ptux.Pressure > 0 &&
                    detector.TestForLaunchDetection(ptux.Pressure, ptux.Altitude, T0.AddSeconds(i)))
                    return i - 39;
            }
            return int.MaxValue;
        }

        [Fact]
        public void LaunchDetection_NoneWhileSteady_DetectedOncePressureFalls()
        {
            Station(840, 15, 40, 1600, 40, -105);
            // A balloon rising about 6 m/s: the altitude criterion fires within a few packets.
            var fast = new LaunchDetector();
            Assert.InRange(FallingPacketsUntilLaunch(0.6, fast), 5, 14);
            Assert.StartsWith("altitude difference", fast.ReasonForFlightModeSwitch);
            Assert.Equal(30u, fast.PointsToRollBack);

            // A slow rise (about 1 m/s): 15 falls among the last 16 pressure differences.
            var slow = new LaunchDetector();
            Assert.Equal(15, FallingPacketsUntilLaunch(0.1, slow));
            Assert.StartsWith("pressure differences", slow.ReasonForFlightModeSwitch);
            Assert.Equal(16u, slow.PointsToRollBack);
        }

        [Fact]
        public void SolarRadiationCorrection_SubtractsShippedTableValues()
        {
            var corr = new iMetSolarRadiationTemperatureCorrection();
            // At 10 km from the shipped tables: day reference (Table 1-2) 0.10; solar elevation 60-90
            // deg (Table 2) 0.20; T - T_MLS = 245 - 235 K (Tables 1-3, 3) 0.05 * 20/100; surface
            // 293.15 K (Table 4) 0.02 * 43.15/70. At night: reference (Table 1-1) 0, no elevation term.
            double common = 0.05 * 20 / 100 + 0.02 * 43.15 / 70;
            double day = 0.10 + 0.20 + common;
            var noon = new DateTime(2020, 3, 20, 12, 0, 0); // sun about 80 deg up at 10 N, 0 E
            Near(-28.15 - day, corr.GetSolarRadiationCorrectedTemperature(10000, -28.15, 20, 10, 0, noon), 1e-9);
            Near(-30 - day, corr.GetSolarRadiationCorrectedTemperature(double.NaN, -30, 20, 10, 0, noon), 1e-9);
            Near(-28.15 - common, corr.GetSolarRadiationCorrectedTemperature(10000, -28.15, 20, 10, 0, noon.AddHours(-12)), 1e-9);
            // At dawn, the sun about 4 deg below the horizon: the day reference, and Table 2 between -10 and 0 deg gives 0.
            Near(-28.15 - 0.10 - common, corr.GetSolarRadiationCorrectedTemperature(10000, -28.15, 20, 10, 0, noon.AddHours(-6).AddMinutes(-10)), 1e-9);

            // A table cell given as NAN gives NaN to the lookups that use it.
            string table = Path.GetTempFileName();
            File.WriteAllLines(table, new[] { "0 10", "0 90", "0.1 NAN", "0.2 0.3" });
            Assert.True(double.IsNaN(new iMetSolarRadiationTemperatureCorrection.Table2D(table).Interp(0.5, 5)));
            File.Delete(table);
        }
    }
}
