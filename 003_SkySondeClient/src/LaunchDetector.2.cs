/*
 * Decides whether a launch has started from a stream of pressure and altitude samples, using a
 * 17-value pressure window and a 30-value altitude window. On detection it records a reason, a
 * status line and how many samples the trigger looked back over, all readable through the
 * properties. These keep their values from the last detection, and are empty and zero before the
 * first one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SkySonde_Client
{
    public class LaunchDetector
    {
        public string ReasonForFlightModeSwitch
        {
            get { return reasonForFlightModeSwitch; }
        }

        public string StatusText
        {
            get { return statusText; }
        }

        public uint PointsToRollBack
        {
            get { return pointsToRollBack; }
        }

        LinkedList<double> pressureList = new LinkedList<double>();
        LinkedList<double> altitudeList = new LinkedList<double>();
        uint pointsToRollBack;
        string reasonForFlightModeSwitch = "";
        string statusText = "";

        public LaunchDetector()
        {

        }

        /// <summary>
        /// Tests to see if a launch has been detected. Returns true if it has.
        /// Requires as input both the pressure and altitude. The launch detection
        /// uses consecutive differences in pressure *OR* altitude differences,
        /// i.e. if enough consecutive pressure differences are falling, or the
        /// altitude has changed enough over the stored window, it assumes a launch
        /// has been detected.
        /// </summary>
        public bool TestForLaunchDetection(double pressure, double altitude, DateTime currentUTCDateTime)
        {
            // The pressure test first runs on the eighteenth call, when trimming leaves 17 values
            // and so 16 consecutive differences.
            pressureList.AddLast(pressure);
            if (pressureList.Count > 17)
            {
                pressureList.RemoveFirst();
                int numberOfPositive = 0;
                // 15 of 16 etc
                LinkedListNode<double> node = pressureList.First;
                for (int i = 0; i < 16; i++)
                {
                    double nodeVal = node.Value;
                    node = node.Next;
                    // A difference below zero means pressure fell from one sample to the next, so
                    // the counter tallies drops. A NaN difference never counts.
                    if (node.Value - nodeVal < 0.0)
                    {
                        numberOfPositive++;
                    }
                }
                if (numberOfPositive >= 15)
                {
                    reasonForFlightModeSwitch = "pressure differences at " + currentUTCDateTime.ToLongTimeString();
                    statusText = "Switching to flight mode (from pressure differences) at " + currentUTCDateTime.ToShortTimeString();
                    // A pressure trigger returns before the altitude list is updated, so the
                    // altitude from that call is not stored.
                    pointsToRollBack = 16;
                    return true;
                }
            }

            altitudeList.AddLast(altitude);
            if (altitudeList.Count > 30)
            {
                altitudeList.RemoveFirst();
                LinkedListNode<double> node = altitudeList.First;
                // With 30 stored values the first node is index 0 and endNode is index 26, so the
                // four pairs compared are 0-26, 1-27, 2-28 and 3-29, each 26 samples apart.
                LinkedListNode<double> endNode = altitudeList.Last.Previous.Previous.Previous;

                double s1 = Math.Abs(endNode.Value - node.Value);
                node = node.Next;
                endNode = endNode.Next;
                double s2 = Math.Abs(endNode.Value - node.Value);
                node = node.Next;
                endNode = endNode.Next;
                double s3 = Math.Abs(endNode.Value - node.Value);
                node = node.Next;
                endNode = endNode.Next;
                double s4 = Math.Abs(endNode.Value - node.Value);

                // Because the differences are absolute, a rise or a fall of at least 30 in all
                // four pairs both count.
                if (s1 >= 30 && s2 >= 30 && s3 >= 30 && s4 >= 30)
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
