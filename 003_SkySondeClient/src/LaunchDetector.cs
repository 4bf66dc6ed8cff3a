/*
 * Detects a launch from a stream of pressure and altitude samples, one call per sample, using two
 * sliding windows held in linked lists. The pressure test runs first and returns before that
 * sample's altitude is recorded. Either trigger sets the reason, the status text and how many
 * samples the caller should roll back.
 */
using System;
using System.Collections.Generic;

namespace SkySonde_Client
{
    /// <summary>
    /// This class implements a method of automatically detecting the start of the flight based on the changes we
    /// see in pressure and altitude. This is to be used when the switch to flight mode does not occur at the ascent start.
    /// </summary>
    public class LaunchDetector
    {
        /// <summary>
        /// Both windows persist across calls. Nothing resets them, or the reason, text and rollback
        /// count, after a detection.
        /// </summary>
        private LinkedList<double> pressureList = new LinkedList<double>();
        private LinkedList<double> altitudeList = new LinkedList<double>();
        private uint pointsToRollBack;
        private string reasonForFlightModeSwitch = "";
        private string statusText = "";

        public string ReasonForFlightModeSwitch => reasonForFlightModeSwitch;
        public string StatusText => statusText;
        public uint PointsToRollBack => pointsToRollBack;

        public bool TestForLaunchDetection(double pressure, double altitude, DateTime currentUTCDateTime)
        {
            pressureList.AddLast(pressure);
            // Seventeen kept pressures give 16 successive differences. With at least 15 of them
            // negative, for example 15 falls and one rise, the pressure counts as falling
            // steadily.
            if (pressureList.Count > 17)
            {
                pressureList.RemoveFirst();
                int cnt = 0;
                LinkedListNode<double> p = pressureList.First;
                for (int i = 0; i < 16; i++)
                {
                    double delPrev = p.Value;
                    p = p.Next;
                    double delNext = p.Value;
                    if (delNext - delPrev < 0.0)
                    {
                        ++cnt;
                    }
                }
                if (cnt >= 15)
                {
                    reasonForFlightModeSwitch = "pressure differences at " + currentUTCDateTime.ToLongTimeString();
                    statusText = "Switching to flight mode (from pressure differences) at " + currentUTCDateTime.ToShortTimeString();
                    pointsToRollBack = 16;
                    return true;
                }
            }
            altitudeList.AddLast(altitude);
            // The altitude test only starts once 30 samples are kept.
            if (altitudeList.Count > 30)
            {
                altitudeList.RemoveFirst();
                LinkedListNode<double> p = altitudeList.First;
                // Compares the first four of the 30 kept altitudes with the last four, pairwise: 0
                // with 26, 1 with 27, 2 with 28 and 3 with 29. All four gaps must be at least 30
                // in either direction.
                LinkedListNode<double> decPoint1 = altitudeList.Last.Previous.Previous.Previous;
                double delPrev = Math.Abs(decPoint1.Value - p.Value);
                p = p.Next;
                LinkedListNode<double> decPoint2 = decPoint1.Next;
                double delNext = Math.Abs(decPoint2.Value - p.Value);
                p = p.Next;
                LinkedListNode<double> decPoint3 = decPoint2.Next;
                double delNextNext = Math.Abs(decPoint3.Value - p.Value);
                p = p.Next;
                double delNextNextNext = Math.Abs(decPoint3.Next.Value - p.Value);
                const double minDelAlt = 30;
                if (delPrev >= minDelAlt && delNext >= minDelAlt && delNextNext >= minDelAlt && delNextNextNext >= minDelAlt)
                {
                    reasonForFlightModeSwitch = "altitude difference at " + currentUTCDateTime.ToLongTimeString();
                    statusText = "Switching to flight mode (from altitude difference) at " + currentUTCDateTime.ToShortTimeString();
                    pointsToRollBack = 30;
                    return true;
                }
            }
            return false;
        }
    }
}
