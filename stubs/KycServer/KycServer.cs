// Stand-in for the KYC vendor's server. A GET on PREFIX/data?regid=R&tokenid=T (the program's datareq) answers
// the KYC data XML that FOLDER/R_DATA.xml holds, a GET on PREFIX/doc?regid=R... (docreq) the documents XML of
// FOLDER/R_DOC.xml; a regid that it does not hold gets 404. The files are read on each request.
// Usage: mono KycServer.exe PREFIX FOLDER
using System;
using System.IO;
using System.Net;

namespace OBREREX
{
    public static class KycServer
    {
        public static void Main(string[] args)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                Console.WriteLine(DateTime.Now + " " + context.Request.Url);
                string regid = Path.GetFileName(context.Request.QueryString["regid"] ?? string.Empty);
                string kind = context.Request.Url.AbsolutePath.Trim('/').ToUpperInvariant();
                string file = Path.Combine(args[1], regid + "_" + kind + ".xml");
                byte[] body = new byte[0];
                context.Response.StatusCode = 404;
                if (regid != string.Empty && File.Exists(file))
                {
                    body = File.ReadAllBytes(file);
                    context.Response.StatusCode = 200;
                    context.Response.ContentType = "application/xml";
                }
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
