// Stand-in for the sonde data server that the program reads in live mode, which is a receiving
// station not available here. It listens on 127.0.0.1 and sends each client the packet column of
// a RAW file, one hex packet per line and per write, at the pace of the file's timestamps or at a
// fixed interval; the program sends nothing.
//   mono SondeServer.exe <port> <RAW file> [interval ms]
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SondeServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: SondeServer <port> <RAW file> [interval ms]");
                Environment.Exit(2);
            }
            Run(int.Parse(args[0]), args[1], args.Length > 2 ? int.Parse(args[2]) : -1);
        }

        /// <summary>
        /// Serves clients one after another until the process ends. A negative interval keeps
        /// the spacing of the RAW timestamps.
        /// </summary>
        public static void Run(int port, string rawFileName, int intervalMS)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Sonde server listening on 127.0.0.1:" + port);
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    try
                    {
                        SendFile(client.GetStream(), rawFileName, intervalMS);
                    }
                    catch (IOException e)
                    {
                        Console.WriteLine("Client gone: " + e.Message);
                    }
                }
            }
        }

        private static void SendFile(Stream stream, string rawFileName, int intervalMS)
        {
            DateTime? previous = null;
            foreach (string line in File.ReadLines(rawFileName))
            {
                string[] fields = line.Split(',');
                if (fields.Length != 3)
                    continue;
                DateTime time = DateTime.Parse(fields[0].Trim() + " " + fields[1].Trim(), CultureInfo.InvariantCulture);
                int wait = intervalMS >= 0 ? intervalMS : previous.HasValue ? (int)Math.Max(0, (time - previous.Value).TotalMilliseconds) : 0;
                previous = time;
                Thread.Sleep(wait);
                byte[] bytes = Encoding.ASCII.GetBytes(fields[2].Trim() + "\n");
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
            }
        }
    }
}
