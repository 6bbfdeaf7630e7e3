// Stand-in for the vendor's licence server. It prints each request that it gets and refuses it, in the form that
// DataCaz.SendRequest reads (the answer stands after "&&&" in the status description); it never answers a
// database password or a validity. Usage: mono LicenceServer.exe PREFIX
using System;
using System.IO;
using System.Net;

namespace OBREREX
{
    public static class LicenceServer
    {
        public static void Main(string[] args)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string request = new StreamReader(context.Request.InputStream).ReadToEnd();
                Console.WriteLine(DateTime.Now + " refused " + request);
                context.Response.StatusDescription = "REFUSED&&&LICENCE NOT VALID";
                context.Response.Close();
            }
        }
    }
}
