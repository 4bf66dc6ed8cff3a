using System;
using System.Globalization;
using SkySonde_Client;

namespace RadiosondeParsingLibrary
{
    /// <summary>
    /// Decodes the hex text of one radiosonde packet and raises the event of its type, on the
    /// caller's thread: PTU (type 01) and PTUX (04) give PTUReceived, GPS (02) and GPSX (05) give
    /// GPSReceived, and XDATA (03) is handed on whole through XDATAReceived. A packet of the
    /// wrong length is reported through ErrorStatusHandler and raises no event.
    /// </summary>
    public abstract class iMetParserBase
    {
        public delegate void PTUReceivedDelegate(DateTime dateTime, PTUMeasurements ptuMeasurements);
        public delegate void GPSReceivedDelegate(DateTime dateTime, GPSMeasurements gpsMeasurements);
        public delegate void XDATAReceivedDelegate(DateTime dateTime, string packetStr);

        public event PTUReceivedDelegate PTUReceived;
        public event GPSReceivedDelegate GPSReceived;
        public event XDATAReceivedDelegate XDATAReceived;

        protected const byte PACKET_PTU = 1;
        protected const byte PACKET_GPS = 2;
        protected const byte PACKET_XDATA = 3;
        protected const byte PACKET_PTUX = 4;
        protected const byte PACKET_GPSX = 5;

        public void ParsePacket(DateTime dateTime, string packetStr)
        {
            if (packetStr.Length < 4)
            {
                ErrorStatusHandler.ReportStatus("Warning: packet ignored due to wrong packet length");
                return;
            }

            switch (byte.Parse(packetStr.Substring(2, 2), NumberStyles.HexNumber))
            {
                case PACKET_PTU:
                case PACKET_PTUX:
                    PTUMeasurements ptuMeasurements = ParsePTU(packetStr);
                    if (ptuMeasurements != null)
                        PTUReceived?.Invoke(dateTime, ptuMeasurements);
                    break;
                case PACKET_GPS:
                case PACKET_GPSX:
                    GPSMeasurements gpsMeasurements = ParseGPS(packetStr);
                    if (gpsMeasurements != null)
                        GPSReceived?.Invoke(dateTime, gpsMeasurements);
                    break;
                case PACKET_XDATA:
                    XDATAReceived?.Invoke(dateTime, packetStr);
                    break;
                default:
                    ErrorStatusHandler.ReportStatus("Warning: packet of unknown type ignored: " + packetStr);
                    break;
            }
        }

        /// <summary>
        /// The PTU(X) values of the packet, or null when its length is wrong.
        /// </summary>
        protected abstract PTUMeasurements ParsePTU(string packetStr);

        /// <summary>
        /// The GPS(X) values of the packet, or null when its length is wrong.
        /// </summary>
        protected abstract GPSMeasurements ParseGPS(string packetStr);
    }
}
