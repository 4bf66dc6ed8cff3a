// Stand-in for the GFS wind-profile server that GFSWindData asks (named in dataServers.xml),
// which cannot be reached here. It listens on 127.0.0.1 and answers every GET with the profile
// read from a given file: one "height [m],u [m/s],v [m/s]" line per level, # for comments.
//   mono WindServer.exe <port> <profile file>
using System;
using System.IO;
using System.Net;
using System.Text;

namespace WindServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: WindServer <port> <profile file>");
                Environment.Exit(2);
            }
            Run(int.Parse(args[0]), args[1]);
        }

        /// <summary>
        /// Answers requests until the process ends; the file is read again for each one.
        /// </summary>
        public static void Run(int port, string profileFileName)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Wind server listening on 127.0.0.1:" + port);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                Console.WriteLine("GET " + context.Request.Url);
                byte[] body = Encoding.ASCII.GetBytes(File.ReadAllText(profileFileName));
                context.Response.ContentType = "text/plain";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
